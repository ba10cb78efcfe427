/*
 * Steers a skier. Move runs every frame: it reads device tilt, or the Horizontal axis in the
 * editor, turns the body's yaw, poses the model by scrubbing a held animation, and applies a
 * slowing force. FixedUpdate adds a constant local forward push scaled by SpeedUp, but only while
 * the last sampled yaw is in the gated range and control is allowed. SpeedUpFunc and SpeedDownFunc
 * move SpeedUp between MinSpeedUp and MaxSpeedUp; SpeedUpButton sends them by message. Triggers
 * named SpeedUpPanel and Finish set full boost or end control.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {
    public float RotateAccel = 5f;
    public float SpeedAccel = 5f;

    public float MaxSpeedUp = 1.5f;
    private float MinSpeedUp = 1f;
    public float MaxAngle = 60;
    public float RotationMovementSlowdown = 6f;
    Vector3 ConstForce;
    float SpeedUp;
    float Frame;
    float CurRotateAngle;
    bool CanControl = true;
    bool Finished;
    bool playSoundTurn;
    public Transform PlayerModel;
    public AudioClip SkiTurn;
    // Use this for initialization
	void Start () {
        SpeedUp = MinSpeedUp;
        // The push acts along local z: 9.8 * mass * SpeedAccel, so mass 1 and SpeedAccel 5 give
        // 49.
        ConstForce = new Vector3(0, 0, 9.8f * rigidbody.mass * SpeedAccel);
        // CurRotateAngle is refreshed only while steering, so the push gate uses the yaw from the
        // last steered frame.
        CurRotateAngle = transform.rotation.eulerAngles.y;
    }
	
	// Update is called once per frame
	void Update () {
        Move();

	}

    void FixedUpdate()
    {
        // eulerAngles.y lies in [0, 360), so a yaw of 270 gets the push while 90 or exactly 180
        // does not.
        if ((CurRotateAngle > 180f) && (CurRotateAngle < 360f) && (CanControl))
            rigidbody.AddRelativeForce(ConstForce * SpeedUp);


    }

    void Move()
    {
        Vector3 acceleration = Input.acceleration;
        float horizontal = acceleration.x;
        if (Application.isEditor)
        {
            horizontal = Input.GetAxis("Horizontal");
        }

        if ((horizontal != 0) && (CanControl))
        {
            CurRotateAngle = transform.rotation.eulerAngles.y;

            // This works as a latch: the turn sound plays once when |horizontal| rises above 0.7
            // and re-arms only after it drops below 0.7. Exactly 0.7 changes nothing.
            if( (Mathf.Abs(horizontal) > 0.7f) && (playSoundTurn == false) )
            {
                SoundPlayer.PlaySound(SkiTurn.name);
                playSoundTurn = true;
            }else if(Mathf.Abs(horizontal) < 0.7f)
            {
                if(playSoundTurn == true)
                {
                    playSoundTurn = false;
                }
            }

            float angle = horizontal * MaxAngle;
            PlayerModel.localRotation = Quaternion.AngleAxis(angle, Vector3.up);

            // This slowing force runs from Update, not FixedUpdate, and is not yaw-gated. With
            // full tilt, SpeedUp 1 and RotationMovementSlowdown 6, each call removes a sixth of
            // the push's size.
            rigidbody.AddRelativeForce(-ConstForce * SpeedUp * Mathf.Abs(horizontal) / RotationMovementSlowdown);
            
            // Yaw turns at horizontal*RotateAccel degrees per second, e.g. 0.5*5 = 2.5.
            transform.Rotate(new Vector3(0f, horizontal * Time.deltaTime * RotateAccel, 0f));
            if (horizontal < 0)
            {
                // Speed 0 freezes the clip, so the pose tracks tilt: horizontal -0.5 on a 2-second
                // clip holds it at 1 second.
                Frame = Mathf.Abs(horizontal) * PlayerModel.animation["left"].clip.length;
                PlayerModel.animation["left"].time = Frame;
                PlayerModel.animation["left"].speed = 0f;
                PlayerModel.animation.Play("left");
            }
            else
			if (horizontal > 0)
            {
                Frame = Mathf.Abs(horizontal) * PlayerModel.animation["right"].clip.length;
                PlayerModel.animation["right"].time = Frame;
                PlayerModel.animation["right"].speed = 0f;
                PlayerModel.animation.Play("right");
            }else if(horizontal == 0f)
            {
                PlayerModel.animation["right"].time = 0f;
                PlayerModel.animation["left"].time = 0f;
            }

        }

        // Control follows timeScale, and a timeScale of zero disables steering and the push. This
        // runs after steering, so the change takes effect next frame. After the Finish trigger
        // control stays off.
        if(Time.timeScale == 0.0f)
        {
            CanControl = false;
        }else
        {
            CanControl = !Finished;
        }
    }

    /// <summary>
    /// SpeedUp rises by 1 per second and is clamped at MaxSpeedUp.
    /// </summary>
    void SpeedUpFunc()
    {
        if (SpeedUp < MaxSpeedUp)
            SpeedUp += Time.deltaTime;
        if (SpeedUp > MaxSpeedUp)
            SpeedUp = MaxSpeedUp;
    }

    /// <summary>
    /// SpeedUp falls at SpeedAccel per second, five times faster than SpeedUpFunc raises it at the
    /// default, and is clamped at MinSpeedUp.
    /// </summary>
    void SpeedDownFunc()
    {
        if (SpeedUp > MinSpeedUp)
            SpeedUp -= Time.deltaTime * SpeedAccel;
        if (SpeedUp < MinSpeedUp)
            SpeedUp = MinSpeedUp;
    }
    
    void OnTriggerEnter(Collider col)
    {
        if (col.name == "SpeedUpPanel")
        {
            // The panel jumps SpeedUp straight to the maximum; later SpeedDownFunc calls lower it
            // again.
            SpeedUp = MaxSpeedUp;
        }

        if (col.name == "Finish")
        {
            // Finished keeps CanControl false even after timeScale returns to nonzero.
            CanControl = false;
            Finished = true;
        }
    }
}
