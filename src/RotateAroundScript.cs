using UnityEngine;

public class RotateAroundScript : MonoBehaviour {

    public Transform RotatePoint;
    public float Speed = 1;
    public Vector3 RotateVector = new Vector3(0, 1, 0);

    void Start() { }


    void Update()
    {
        // Speed is in degrees per second around RotateVector, through RotatePoint's current
        // position.
        transform.RotateAround(RotatePoint.position, RotateVector, Speed * Time.deltaTime);
    }



}
