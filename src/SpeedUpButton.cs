/*
 * Places a SmartButton near the bottom-right of the screen. Every frame it copies whether the
 * button is held into isPressed, then sends SpeedUpFunc to Player while it is held and
 * SpeedDownFunc otherwise.
 */
using UnityEngine;

public class SpeedUpButton : MonoBehaviour {
    public bool isPressed;
    private Texture2D ButtonTexture;
    private SmartButton button;
    public Transform Player;
    public float ButtonScale = 1f;

    // Use this for initialization
	void Start () {
        button = GetComponent<SmartButton>();
        ButtonTexture = button.buttonTexture;
	    // The button sits 2.25 default widths from the right edge and two default heights from the
	    // bottom; both its width and height add half the default width.
	    Rect buttonRect = new Rect(Interface.FullScreen.width - Interface.defaultButtonSizeX * 2.25f, Interface.FullScreen.height - Interface.defaultButtonSizeY*2, Interface.defaultButtonSizeX + Interface.defaultButtonSizeX * 0.5f, Interface.defaultButtonSizeY + Interface.defaultButtonSizeX * 0.5f);
        button.ControlRect = buttonRect;
	}
	
	// Update is called once per frame
	void Update () {
        if(button.buttonState == SmartButton.ButtonState.Stay)
        {
            isPressed = true;
        }else
        {
            isPressed = false;
        }

        if (isPressed)
        {
            // The message goes out every frame, so the receiver's speed ramps up or down
            // continuously. SendMessage's default option logs an error if no receiver exists.
            Player.SendMessage("SpeedUpFunc");
        }
        else
        {
            Player.SendMessage("SpeedDownFunc");
        }
	}
}
