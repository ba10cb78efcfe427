using UnityEngine;

/// <summary>
/// An on-screen button, pressed by a touch it holds or by the mouse held on it.
/// </summary>
public class SmartButton : Control {

    public Texture2D buttonTexture;
    public ButtonState buttonState;

    public enum ButtonState
    {
        Out,
        Down,
        Stay,
        Up
    }

    protected override void Update()
    {
        base.Update();
        bool pressed = hasTouches || (mouseState == MouseState.Down) || (mouseState == MouseState.Stay);
        bool wasPressed = (buttonState == ButtonState.Down) || (buttonState == ButtonState.Stay);
        if (pressed)
        {
            buttonState = wasPressed ? ButtonState.Stay : ButtonState.Down;
        }
        else
        {
            buttonState = wasPressed ? ButtonState.Up : ButtonState.Out;
        }
    }

    void OnGUI()
    {
        GUI.DrawTexture(ControlRect, buttonTexture);
    }
}
