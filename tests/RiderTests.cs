/*
 * Checks both rider controllers and the camera follow script through simulated input. Tilt comes
 * from accelerometer x on a device or from the Horizontal axis in the editor, chosen by
 * Application.isEditor, and the theory expects both modes to give the same turning, posing,
 * braking and sound. Pushing depends on yaw, the finish trigger and pause. The older
 * PlayerController's speed-up and sideways push are checked with numbers, and the camera test
 * moves a wall in and out behind the rider.
 */
using UnityEngine;
using Xunit;

public class RiderTests : Level
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TiltTurnsPosesBrakesAndPlaysTheTurnSoundOncePerHardLean(bool editor)
    {
        AudioSource sounds = Sounds("turn");
        PlayerMove rider = Rider();
        Application.isEditor = editor;
        // Feeds the lean only to the input read in the current mode and zeroes the other, so
        // reading the wrong input would leave the rider going straight.
        void Tilt(float x)
        {
            Input.acceleration = new Vector3(editor ? 0 : x, 0, 0);
            Input.axes["Horizontal"] = editor ? x : 0;
        }

        // A -0.8 lean for 25 frames is expected to hold the left clip paused at 0.4 seconds, turn
        // the model to -48 degrees, and lower the body's yaw from 270 by 2 degrees.
        Tilt(-0.8f);
        Run(25);
        AnimationState left = rider.PlayerModel.animation["left"];
        Assert.True(rider.PlayerModel.animation.IsPlaying("left"));
        Assert.Equal((0.8f * 0.5f, 0f), (left.time, left.speed));
        Assert.Equal(-48f, rider.PlayerModel.localRotation.eulerAngles.y - 360, 3);
        Assert.Equal(270 - 0.8f * 5 * 0.5f, rider.transform.rotation.eulerAngles.y, 2);
        // The turn sound plays once for the whole held lean, not once per frame.
        Assert.Equal(new[] { "turn" }, Played(sounds));
        // The velocity after braking is kept to compare it with a rider that does not lean.
        Vector3 braked = rider.rigidbody.velocity;

        // Easing to 0.5 for a frame and then leaning 0.9 counts as a new hard lean: the right clip
        // plays and turn sounds a second time.
        Tilt(0.5f);
        Run(1);
        Tilt(0.9f);
        Run(1);
        Assert.True(rider.PlayerModel.animation.IsPlaying("right"));
        Assert.Equal(new[] { "turn", "turn" }, Played(sounds));

        // The straight rider gets a fresh level for its 25 frames and must end faster than the
        // leaning one, whose velocity points toward negative x.
        FrameLoop.ClearLevel();
        PlayerMove straight = Rider();
        Run(25);
        Assert.True(straight.rigidbody.velocity.magnitude > braked.magnitude);
        Assert.True(braked.x < 0);
    }

    [Fact]
    public void PushOnlyWithYawBetween180And360AndUntilFinishOrPause()
    {
        // Yaw 90 lies outside 180 to 360, so ten frames leave the velocity at zero.
        PlayerMove facingAway = Rider(90);
        Run(10);
        Assert.Equal(Vector3.zero, facingAway.rigidbody.velocity);

        PlayerMove rider = Rider();
        Run(1);
        // Entering a collider named SpeedUpPanel sets SpeedUp to its cap at once.
        rider.SendMessage("OnTriggerEnter", Make<Collider>("SpeedUpPanel"));
        Assert.Equal(rider.MaxSpeedUp, Private(rider, "SpeedUp"));

        // After the Finish trigger, the velocity stays exactly the same for ten frames.
        rider.SendMessage("OnTriggerEnter", Make<Collider>("Finish"));
        Vector3 atFinish = rider.rigidbody.velocity;
        Run(10);
        Assert.Equal(atFinish, rider.rigidbody.velocity);

        PlayerMove paused = Rider();
        Run(1);
        // With time scale 0, a hard left tilt must not start the left clip.
        Time.timeScale = 0;
        Run(1);
        Input.acceleration = new Vector3(-0.9f, 0, 0);
        Run(5);
        Assert.False(paused.PlayerModel.animation.IsPlaying("left"));
    }

    [Fact]
    public void OlderControllerPushesForwardSpeedsUpOnSpaceAndTiltYawsAndPushesSideways()
    {
        // Child points are placed for the mass centre, the move force one unit ahead, the rotation
        // force one unit to the right, and the model.
        PlayerController rider = Make<PlayerController>("Cube");
        rider.gameObject.AddComponent<Rigidbody>();
        Transform Point(string name, Vector3 at)
        {
            Transform point = new GameObject(name).transform;
            point.parent = rider.transform;
            point.localPosition = at;
            return point;
        }
        rider.MassCentrePoint = Point("Mass", Vector3.zero);
        rider.MoveForcePoint = Point("Move", Vector3.forward);
        rider.RotationForcePoint = Point("Rotation", Vector3.right);
        rider.PlayerModel = Point("Model", Vector3.zero);

        // Holding Space with a 0.1 tilt for ten frames is expected to raise SpeedUp to 2, turn the
        // model to 30 degrees and push it forward and right (positive z and x).
        Input.keys.Add(KeyCode.Space);
        Input.acceleration = new Vector3(0.1f, 0, 0);
        Run(10);

        Assert.Equal(10 * 0.02f * 10, Private(rider, "SpeedUp"), 3);
        Assert.Equal(0.1f * 60 * 5, rider.PlayerModel.localRotation.eulerAngles.y, 2);
        Assert.True(rider.rigidbody.velocity.z > 0 && rider.rigidbody.velocity.x > 0);

        // Twenty frames without Space bring SpeedUp back to exactly zero.
        Input.keys.Clear();
        Run(20);
        Assert.Equal(0f, Private(rider, "SpeedUp"));
    }

    [Fact]
    public void CameraBacksOffIsPulledInByAWallAndEasesBackWhenClear()
    {
        // The camera is a child of the rider at (0, 2, -5) and follows it with distance 10.
        Transform rider = Make<Collider>("Cube").transform;
        CameraCollisions camera = Make<CameraCollisions>("Camera");
        camera.transform.parent = rider;
        camera.transform.localPosition = new Vector3(0, 2, -5);
        camera.target = rider;
        camera.distance = 10;
        // After one frame the camera rests half a unit further back, at z -5.5.
        Run(1);
        Vector3 rest = new Vector3(0, 2, -5.5f);
        Assert.Equal(rest, camera.transform.localPosition);

        GameObject wall = Make<Collider>("Wall").gameObject;
        // A wall halfway to the rest point, at z -2.75, should pull the camera in front of -5
        // within 20 frames.
        wall.transform.position = new Vector3(0, 1, -2.75f);
        Run(20);
        Vector3 pulled = camera.transform.localPosition;
        Assert.True(pulled.z > -5);

        // Once the wall is gone, thirty frames return the camera exactly to rest.
        Object.Destroy(wall);
        Run(30);
        Assert.Equal(rest, camera.transform.localPosition);

        // The side rays aim from the rider, so the same wall pulls the same way wherever it stands.
        rider.position = new Vector3(0, 0, 50);
        // The wall sits the same 2.75 units behind the moved rider as before.
        Make<Collider>("Wall").transform.position = new Vector3(0, 1, 47.25f);
        Run(20);
        Assert.Equal(pulled.z, camera.transform.localPosition.z, 2);
    }
}
