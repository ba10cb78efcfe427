/*
 * Builds the level's objects one at a time. Each behaviour is awoken as it is added, so the static
 * Instance fields of the HUD scripts are set before the first frame. Each pass of the loop sets
 * Input for that frame and sends OnTriggerEnter to both sides for every trigger whose x the rider
 * has gone below. It then calls FrameLoop.RunFrame. After the frame it reads
 * UserInterface.Instance.Mode, prints the run's state every 25 frames or on a win, and stops at
 * the win.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Does Unity's part for the rider's level: builds it in code, as the level file would, then runs
// it frame by frame through the stand-in's frame loop with scripted tilt and touch input.
class Program
{
    static void Main()
    {
        new GameObject("TouchController").AddComponent<TouchController>();

        AudioClip turn = new AudioClip { name = "turn" }, jump = new AudioClip { name = "jump" }, finish = new AudioClip { name = "finish" };
        GameObject hud = new GameObject("Interface");
        hud.AddComponent<UserInterface>().LeftUpText = "Ride to the finish";
        hud.AddComponent<ScoresCollector>().LevelTime = 30;
        AudioSource sound = hud.AddComponent<AudioSource>();
        hud.AddComponent<SoundPlayer>().Clips = new[] { turn, jump, finish };
        hud.AddComponent<FadeIn>();

        GameObject rider = new GameObject("Cube");
        // Yaw 270 turns the local forward (0,0,1) into (-1,0,0), so the rider faces -x, toward the
        // ramp at x -40 and the finish at x -150.
        rider.transform.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
        Rigidbody body = rider.AddComponent<Rigidbody>();
        body.mass = 70;
        Collider riderCollider = rider.AddComponent<Collider>();
        GameObject model = new GameObject("Model");
        model.transform.parent = rider.transform;
        Animation clips = model.AddComponent<Animation>();
        foreach (string name in new[] { "left", "right", "jump", "finish" })
            clips.AddClip(new AnimationClip { name = name, length = 1 }, name);
        PlayerMove move = rider.AddComponent<PlayerMove>();
        move.PlayerModel = model.transform;
        move.SkiTurn = turn;

        GameObject view = new GameObject("Camera") { tag = "MainCamera" };
        view.transform.parent = rider.transform;
        // This is set after parenting, so it is local to the rider: turned by the rider's yaw,
        // (0,2,-5) lands at world (5,2,0), behind the rider.
        view.transform.localPosition = new Vector3(0, 2, -5);
        view.AddComponent<Camera>();
        AudioSource music = view.AddComponent<AudioSource>();
        CameraCollisions follow = view.AddComponent<CameraCollisions>();
        follow.target = rider.transform;
        follow.distance = 6;

        GameObject button = new GameObject("SpeedUpButton");
        button.AddComponent<SmartButton>().buttonTexture = new Texture2D(1, 1);
        SpeedUpButton speedUp = button.AddComponent<SpeedUpButton>();
        speedUp.Player = rider.transform;

        GameObject popup = new GameObject("ScoresPopup");
        popup.AddComponent<ScoresTextScript>();
        popup.AddComponent<LifetimeDestroyer>().LifeTime = 1;
        // Template for score popups: inactive, so the frame loop sends it no messages and
        // FindGameObjectsWithTag skips it, while copies made by Instantiate come out active.
        popup.SetActive(false);

        GameObject ramp = new GameObject("Ramp");
        ramp.transform.position = new Vector3(-40, 0, 0);
        ramp.AddComponent<Collider>().isTrigger = true;
        AnimLargeTramp tramp = ramp.AddComponent<AnimLargeTramp>();
        tramp.snowborder = model.transform;
        tramp.audioJump = jump;
        // The indexer gives null for a name never added, so this relies on "jump" being registered
        // in the loop above.
        tramp.animJump = clips["jump"].clip;
        tramp.Scores = 500;
        tramp.ScoresPrefab = popup;

        GameObject gate = new GameObject("Finish");
        gate.transform.position = new Vector3(-150, 0, 0);
        gate.AddComponent<Collider>().isTrigger = true;
        Finish end = gate.AddComponent<Finish>();
        end.audioFinish = finish;
        end.Sportsmen = rider.transform;
        end.PlayerModel = model.transform;
        end.ScoresPrefab = popup;

        List<GameObject> triggersAhead = new List<GameObject> { ramp, gate };
        // 500 frames of the default 0.02 s step make 10 s of game time while timeScale stays 1.
        for (int frame = 1; frame <= 500; frame++)
        {
            // Tilt left past 0.7, ease off, then right past 0.7; a touch begins on the button at frame 25 and ends at 75.
            float tilt = frame < 10 || frame >= 90 ? 0 : frame < 45 ? -0.8f : frame < 50 ? 0.3f : 0.8f;
            Input.acceleration = new Vector3(tilt, 0, 0);
            TouchPhase phase = frame == 25 ? TouchPhase.Began : frame == 75 ? TouchPhase.Ended : TouchPhase.Stationary;
            // One touch with finger 1 runs from frame 25 to 75: Began at 25, Ended at 75 and
            // Stationary between; every other frame gets an empty array.
            Input.touches = frame < 25 || frame > 75 ? new Touch[0] : new[] { new Touch { fingerId = 1, position = new Vector2(680, 52), phase = phase } };

            // Where Unity's physics would find the rider inside a trigger, both get OnTriggerEnter.
            foreach (GameObject trigger in triggersAhead.Where(t => rider.transform.position.x < t.transform.position.x).ToList())
            {
                // Removing the trigger makes it fire only once, and the ToList above keeps this
                // removal from breaking the enumeration.
                triggersAhead.Remove(trigger);
                // The messages go out before RunFrame, so the scripts see the entry in this same
                // frame's Update.
                trigger.SendMessage("OnTriggerEnter", riderCollider);
                rider.SendMessage("OnTriggerEnter", trigger.GetComponent<Collider>());
            }

            FrameLoop.RunFrame();

            bool won = UserInterface.Instance.Mode == InterfaceMode.Win;
            if (frame % 25 == 0 || won)
            {
                Console.WriteLine($"t={Time.timeSinceLevelLoad:F2}s rider at {rider.transform.position} speed {body.velocity.magnitude:F1} button {(speedUp.isPressed ? "held" : "up")} "
                    + $"scores {ScoresCollector.Instance.Scores} mode {UserInterface.Instance.Mode} sounds [{string.Join(", ", sound.played.Select(c => c.name))}]");
                // GUI.drawn is cleared inside each RunFrame, so this lists only the last frame's
                // labels and textures.
                Console.WriteLine("  drawn: " + string.Join(" | ", GUI.drawn.Select(d => d.text ?? "texture " + d.rect)));
                // Clearing here makes the next print list only the clips played since this one.
                sound.played.Clear();
            }
            if (won)
            {
                Console.WriteLine($"Finished: timeScale {Time.timeScale}, camera muted {music.mute}");
                return;
            }
        }
        Console.WriteLine("The run did not finish.");
    }
}
