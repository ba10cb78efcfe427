/*
 * Checks the gameplay triggers: a ramp, a finish gate, an obstacle and a coin collector each react
 * when hit by the rider's collider and ignore a collider on any other object, while the HUD and
 * SoundPlayer are checked separately. Hits are delivered with SendMessage, then frames run so
 * popups, animation and the interface mode can update. The builders below wire each trigger to the
 * rider and to an inactive Popup prefab from Level. Results are read from ScoresCollector,
 * UserInterface.Mode, the camera's mute flag, played clip names and drawn labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EventTests : Level
{
    /// <summary>
    /// The jump clip is taken from the model's own animation, so the model must already carry a
    /// jump clip, as Rider gives it.
    /// </summary>
    static AnimLargeTramp Ramp(Transform rider)
    {
        AnimLargeTramp ramp = Make<AnimLargeTramp>("Ramp");
        ramp.snowborder = rider;
        ramp.audioJump = new AudioClip { name = "jump" };
        ramp.animJump = rider.animation["jump"].clip;
        ramp.Scores = 500;
        ramp.ScoresPrefab = Popup();
        return ramp;
    }

    /// <summary>
    /// The gate gets both the rider body and its model; the finish test expects the model's finish
    /// clip to play on a hit.
    /// </summary>
    static Finish Gate(PlayerMove rider)
    {
        Finish gate = Make<Finish>("Finish");
        gate.Sportsmen = rider.transform;
        gate.PlayerModel = rider.PlayerModel;
        gate.ScoresPrefab = Popup();
        return gate;
    }

    /// <summary>
    /// The obstacle only needs the rider's transform to tell the rider apart from other colliders.
    /// </summary>
    static KillPlayer Obstacle(PlayerMove rider)
    {
        KillPlayer obstacle = Make<KillPlayer>("Rock");
        obstacle.Sportsmen = rider.transform;
        return obstacle;
    }

    [Fact]
    public void RampJumpPlaysSoundAndClipShowsPopupAndAddsScores()
    {
        ScoresCollector scores = Make<ScoresCollector>();
        AudioSource sounds = Sounds("jump");
        PlayerMove rider = Rider();
        AnimLargeTramp ramp = Ramp(rider.PlayerModel);

        // The collider sent belongs to the rider's root object named Cube, not to the model.
        ramp.SendMessage("OnTriggerEnter", rider.GetComponent<Collider>());
        Run(1);

        Assert.Equal(500, scores.Scores);
        Assert.Equal(new[] { "jump" }, Played(sounds));
        Assert.True(rider.PlayerModel.animation.IsPlaying("jump"));
        // The popup shows the ramp's 500 points with a plus sign.
        Assert.Contains("+500", Labels());
    }

    [Fact]
    public void FinishAddsTimeBonusThenShowsWinFreezesTimeAndMutesCamera()
    {
        UserInterface ui = Make<UserInterface>();
        ScoresCollector scores = Make<ScoresCollector>();
        AudioSource camera = MainCamera();
        PlayerMove rider = Rider();
        Finish gate = Gate(rider);
        Run(1);

        // With 10 seconds of level time left, the hit is expected to give 2000 points immediately,
        // before any frame runs.
        scores.LevelTime = 10;
        gate.SendMessage("OnTriggerEnter", rider.GetComponent<Collider>());
        Assert.Equal(2000, scores.Scores);
        Assert.True(rider.PlayerModel.animation.IsPlaying("finish"));
        // Twenty frames later the Win mode is not yet shown, while the +2000 popup sits at 80% of
        // the 480 pixel height less 15, which is y 369.
        Run(20);
        Assert.Equal(InterfaceMode.None, ui.Mode);
        Assert.Contains(GUI.drawn, d => d.text == "+2000" && d.rect.y == 0.8f * 480 - 15);

        // By thirty frames the mode is Win, the time scale is 0 and the camera's audio is muted.
        Run(10);
        Assert.Equal(InterfaceMode.Win, ui.Mode);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(camera.mute);
    }

    [Fact]
    public void ObstacleHitByTheRiderShowsLooseAndMutesCamera()
    {
        UserInterface ui = Make<UserInterface>();
        AudioSource camera = MainCamera();
        PlayerMove rider = Rider();

        // OnCollisionEnter expects a Collision, so the rider's collider is wrapped in one.
        Obstacle(rider).SendMessage("OnCollisionEnter", new Collision { collider = rider.GetComponent<Collider>() });
        Run(1);

        Assert.Equal(InterfaceMode.Loose, ui.Mode);
        Assert.True(camera.mute);
        Assert.Contains("Loose", Labels());
    }

    [Fact]
    public void RampFinishAndObstacleIgnoreOtherNames()
    {
        UserInterface ui = Make<UserInterface>();
        ScoresCollector scores = Make<ScoresCollector>();
        AudioSource camera = MainCamera();
        PlayerMove rider = Rider();
        // The Tree collider is sent to all three triggers, and none of them should react to it.
        Collider other = Make<Collider>("Tree");
        AnimLargeTramp ramp = Ramp(rider.PlayerModel);
        Finish gate = Gate(rider);
        KillPlayer obstacle = Obstacle(rider);
        Run(1);

        ramp.SendMessage("OnTriggerEnter", other);
        gate.SendMessage("OnTriggerEnter", other);
        obstacle.SendMessage("OnCollisionEnter", new Collision { collider = other });
        // Fifty frames outlast the delay seen in the finish test, so a late switch to Win would
        // also show here.
        Run(50);

        Assert.Equal(0, scores.Scores);
        Assert.Equal(InterfaceMode.None, ui.Mode);
        Assert.False(camera.mute);
        // Unity's tag search skips inactive objects, so the prefabs are not counted and any result
        // would be a spawned popup.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Popup"));
    }

    [Fact]
    public void HudShowsTopLeftTextScoreAndTimeLeftAndSoundPlayerPlaysClipsByName()
    {
        UserInterface ui = Make<UserInterface>();
        ui.LeftUpText = "3/5";
        ScoresCollector scores = Make<ScoresCollector>();
        // 0.1 seconds runs out within ten frames and is expected to stop at zero, printed with one
        // decimal.
        scores.LevelTime = 0.1f;
        scores.Scores = 70;
        AudioSource sounds = Sounds("jump", "turn");
        Run(10);

        Assert.Equal(0f, scores.LevelTime);
        // Labels come in draw order: the top-left text first, then the score and time line.
        Assert.Equal(new[] { "3/5", "Scores: 70  Time: 0.0" }, Labels());
        Assert.Equal((10f, 10f), (GUI.drawn[0].rect.x, GUI.drawn[0].rect.y));

        ui.Win();
        Run(1);
        Assert.Contains("Win", Labels());

        // A name with no matching clip, here crash, adds nothing to the played list.
        SoundPlayer.PlaySound("turn");
        SoundPlayer.PlaySound("crash");
        Assert.Equal(new[] { "turn" }, Played(sounds));
    }

    [Fact]
    public void CollectingCountsTaggedHitsAndWinsOnlyWhenAllAreCollected()
    {
        UserInterface ui = Make<UserInterface>();
        // Two objects carry the Coin tag, so the collector shows a total of 2 from the first
        // frame.
        GameObject[] coins = { new GameObject("Coin") { tag = "Coin" }, new GameObject("Coin") { tag = "Coin" } };
        Collectioner collector = Make<Collectioner>("Cube");
        collector.ObjectTag = "Coin";
        collector.ShowInfo = true;
        collector.Explosion = new GameObject("Explosion") { tag = "Explosion" };
        // The explosion prefab starts inactive; after a pickup exactly one active Explosion is
        // expected, at the coin's position (3, 0, 0).
        collector.Explosion.SetActive(false);
        coins[0].transform.position = new Vector3(3, 0, 0);
        Run(1);
        Assert.Equal("0/2", ui.LeftUpText);

        // The untagged Tree hit is sent first and must leave the count at 0/2.
        collector.SendMessage("OnCollisionEnter", new Collision { collider = Make<Collider>("Tree") });
        collector.SendMessage("OnCollisionEnter", new Collision { collider = coins[0].AddComponent<Collider>() });
        Run(1);
        Assert.Equal("1/2", ui.LeftUpText);
        Assert.Equal(InterfaceMode.None, ui.Mode);
        // The collected coin is removed, leaving one Coin-tagged object.
        Assert.Single(GameObject.FindGameObjectsWithTag("Coin"));
        Assert.Equal(new Vector3(3, 0, 0), GameObject.FindGameObjectsWithTag("Explosion").Single().transform.position);

        // Collecting the second coin completes the set, and only then does the mode become Win.
        collector.SendMessage("OnCollisionEnter", new Collision { collider = coins[1].AddComponent<Collider>() });
        Run(1);
        Assert.Equal("2/2", ui.LeftUpText);
        Assert.Equal(InterfaceMode.Win, ui.Mode);
    }
}
