/*
 * Base class for every test class here. Its constructor clears the frame loop's level, and it
 * offers builders for the objects the tests need, Run to step frames, and readers for private
 * float fields, played clip names and drawn text. Builders only add components and set fields;
 * scripts only act once Run calls FrameLoop.RunFrame. xUnit creates a new instance for each test,
 * so each test starts from an empty level.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The level is shared by the frame loop, so tests run one at a time, each from a cleared level.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Level
{
    protected Level()
    {
        FrameLoop.ClearLevel();
    }

    /// <summary>
    /// Each call makes a fresh object; the name matters where a trigger compares names, as Cube,
    /// Tree and SpeedUpPanel show.
    /// </summary>
    protected static T Make<T>(string name = "Object") where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    protected static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            FrameLoop.RunFrame();
    }

    /// <summary>
    /// Reads a non-public instance field by reflection and unboxes it as float; a wrong name yields
    /// a null FieldInfo and an exception, and a non-float field fails the cast.
    /// </summary>
    protected static float Private(object script, string field)
    {
        return (float)script.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(script);
    }

    /// <summary>
    /// Every clip is half a second long, which the rider test's expected left.time of 0.8 × 0.5
    /// uses.
    /// </summary>
    protected static Animation Clips(GameObject owner, params string[] names)
    {
        Animation animation = owner.AddComponent<Animation>();
        foreach (string name in names)
            animation.AddClip(new AnimationClip { name = name, length = 0.5f }, name);
        return animation;
    }

    /// <summary>A SoundPlayer holding clips of these names, on an object with an AudioSource.</summary>
    protected static AudioSource Sounds(params string[] names)
    {
        AudioSource source = Make<AudioSource>("Sounds");
        // The clips carry only names, so Played compares clips by name.
        source.gameObject.AddComponent<SoundPlayer>().Clips = names.Select(n => new AudioClip { name = n }).ToArray();
        return source;
    }

    protected static string[] Played(AudioSource source)
    {
        return source.played.Select(c => c.name).ToArray();
    }

    /// <summary>
    /// The rider sits on an object named Cube with a Rigidbody and a Collider; the default yaw of
    /// 270 lies in the range where the rider test expects pushing.
    /// </summary>
    protected static PlayerMove Rider(float yaw = 270)
    {
        PlayerMove rider = new GameObject("Cube").AddComponent<PlayerMove>();
        rider.gameObject.AddComponent<Rigidbody>();
        rider.gameObject.AddComponent<Collider>();
        rider.transform.rotation = Quaternion.Euler(new Vector3(0, yaw, 0));
        rider.PlayerModel = new GameObject("Model").transform;
        rider.PlayerModel.parent = rider.transform;
        // The model child gets the four clips that the rider and trigger tests expect to play.
        Clips(rider.PlayerModel.gameObject, "left", "right", "jump", "finish");
        rider.SkiTurn = new AudioClip { name = "turn" };
        return rider;
    }

    protected static AudioSource MainCamera()
    {
        // The MainCamera tag lets scripts find this camera; its AudioSource is the one the tests
        // expect to be muted.
        GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        return camera.AddComponent<AudioSource>();
    }

    protected static GameObject Popup()
    {
        // The prefab stays inactive and has a one-second lifetime, so clones made from it are
        // expected to remove themselves.
        GameObject popup = new GameObject("Popup") { tag = "Popup" };
        popup.AddComponent<ScoresTextScript>();
        popup.AddComponent<LifetimeDestroyer>().LifeTime = 1;
        popup.SetActive(false);
        return popup;
    }

    protected static string[] Labels()
    {
        // Textures also go into GUI.drawn with null text; only text labels are kept, in draw
        // order.
        return GUI.drawn.Where(d => d.text != null).Select(d => d.text).ToArray();
    }
}
