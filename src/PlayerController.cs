/*
 * Drives a rigidbody with forces each physics step. Start moves the centre of mass to
 * MassCentrePoint and sets the base push G to mass times Acceleration. PlayerMove pushes along the
 * line from the mass centre to MoveForcePoint with G plus SpeedUp. Holding Space raises SpeedUp,
 * which decays to zero once released. Tilt, or the Horizontal axis in the editor, turns the model,
 * brakes the push and adds a sideways force, each scaled by the tilt's size.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
    public float Acceleration = 5f;
    public float RotateAcceleration = 5f;
    public float MaxAngle = 60f;
    public float MaxSpeed = 5f;
    public float SpeedUpAccel = 10f;
    public Transform MassCentrePoint;
    public Transform MoveForcePoint;
    public Transform RotationForcePoint;
    public Transform PlayerModel;
    Vector3 Velocity;
    float G;
    float SpeedUp;
    
	// Use this for initialization
	void Start () {
        rigidbody.centerOfMass = MassCentrePoint.localPosition;
        G = rigidbody.mass * Acceleration;
	}
	
	// Update is called once per frame
	void Update () {
	}

    void FixedUpdate()
    {
        PlayerMove();
    }

    void PlayerMove()
    {
        Vector3 acceleration = Input.acceleration;
        float horizontal = acceleration.x;
        Velocity = rigidbody.velocity;
        // The main push is applied at MoveForcePoint, toward it from the mass centre.
        rigidbody.AddForceAtPosition((MoveForcePoint.position - MassCentrePoint.position).normalized * (G + SpeedUp), MoveForcePoint.position);
        
        if(Application.isEditor)
        {
            horizontal = Input.GetAxis("Horizontal");
        }
        
        if (Input.GetKey(KeyCode.Space))
        {
            // Called from FixedUpdate, so deltaTime here is the fixed step; SpeedUp grows by
            // SpeedUpAccel per second while Space is held.
            SpeedUp += Time.deltaTime * SpeedUpAccel;
        }
        else
        {
            if (SpeedUp > 0) SpeedUp -= Time.deltaTime * SpeedUpAccel;
            if (SpeedUp < 0) SpeedUp = 0;
        }
        Debug.Log(Velocity.magnitude);
        if(horizontal != 0)
        {
            float angle = horizontal * MaxAngle;
            // The tilt angle is multiplied again by RotateAcceleration: with horizontal 0.5,
            // MaxAngle 60 and RotateAcceleration 5, the model turns 150 degrees.
            PlayerModel.localRotation = Quaternion.AngleAxis(angle * RotateAcceleration, Vector3.up);

            // The braking force opposes the push with one eighth of it per unit of tilt, so full
            // tilt leaves 7/8 of the forward push.
            rigidbody.AddForceAtPosition((MoveForcePoint.position - MassCentrePoint.position).normalized * -(G + SpeedUp) * Mathf.Abs(horizontal) / 8, MoveForcePoint.position);
            // The force points toward RotationForcePoint but acts at MoveForcePoint, so it can
            // also turn the body around its mass centre.
            rigidbody.AddForceAtPosition((RotationForcePoint.position - MassCentrePoint.position).normalized * (G + SpeedUp) * Mathf.Abs(horizontal), MoveForcePoint.position);
        }else
        {
            rigidbody.AddRelativeTorque(Vector3.zero);
        }
    }
    
}
