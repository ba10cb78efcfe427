/*
 * Orbits this object around RotatePoint's current position, about RotateVector, at Speed degrees
 * per second.
 */
using UnityEngine;

public class RotateAroundScript : MonoBehaviour {

    public Transform RotatePoint;
    public float Speed = 1;
    public Vector3 RotateVector = Vector3.up;

    void Start() { }


    void Update()
    {
        transform.RotateAround(RotatePoint.position, RotateVector, Speed * Time.deltaTime);
    }



}
