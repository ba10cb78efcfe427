/*
 * Covers the screen with a single black pixel stretched full-screen, fading it toward clear during
 * the first three seconds after level load.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour {
	private Texture2D black;

	// Use this for initialization
	void Start () {
		black = new Texture2D (1,1);
		black.SetPixels (new Color[]{Color.black});
		black.Apply ();
	}
	
	void OnGUI(){
		if (Time.timeSinceLevelLoad < 3.0f) {
			GUI.DrawTexture (Interface.FullScreen,black);
			// The lerp starts from the already faded pixel, so the fade compounds on each GUI
			// call.
			black.SetPixel(0,0,Color.Lerp(black.GetPixel(0,0),Color.clear, Time.timeSinceLevelLoad/2));
			black.Apply();
		}
	}
}
