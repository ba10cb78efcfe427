/*
 * Scrolls the material's main texture by offestValue each physics step, so scroll speed follows
 * the fixed timestep.
 */
using UnityEngine;

public class WaterSimpleScript : MonoBehaviour {
    
    Renderer rend;
    public Vector2 offestValue;
	// Use this for initialization
	void Start () {
        rend = renderer;
    }
	
	void FixedUpdate () {
       rend.material.mainTextureOffset += offestValue;
    }
}
