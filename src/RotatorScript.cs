/*
 * Spins the object about RotateVector at Speed degrees per second, around either its own pivot or
 * its renderer's bounds centre.
 */
using UnityEngine;

public class RotatorScript : MonoBehaviour {

    
    public float Speed = 1;
    public bool BoundsCenterMode = false;
    public Vector3 RotateVector = Vector3.up;

    // Use this for initialization
    void Start () { }
	
	// Update is called once per frame
	void Update () {
	    if(BoundsCenterMode)
        {
            // The bounds are an axis-aligned world box read each frame, so their centre can shift
            // as the object turns.
            transform.RotateAround(renderer.bounds.center, RotateVector, Speed*Time.deltaTime);
        }
        else
        {
            transform.RotateAround(transform.position, RotateVector, Speed * Time.deltaTime);
        }
	}

}
