/*
 * Places a texture-sized rectangle near the bottom-right corner, its right edge 0.2 texture widths
 * in from the screen edge, and draws the texture there on each GUI pass.
 */
using UnityEngine;

public class ControlExample : MonoBehaviour {

    public Texture2D ButtonTexture;

    private Rect ControlRect;

    void Start()
    {
        ControlRect = new Rect(
			Screen.width - ButtonTexture.width * 1.2f, 
			Screen.height - ButtonTexture.height * 1.3f, 
			ButtonTexture.width, 
			ButtonTexture.height);
    }

    void Update()
    {
    }


    void OnGUI()
    {
        GUI.DrawTexture(ControlRect, ButtonTexture);
    }
}
