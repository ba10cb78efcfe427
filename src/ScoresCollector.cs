using UnityEngine;

/// <summary>
/// The run's score and the level time left, which counts down to 0 and becomes the finish bonus.
/// </summary>
public class ScoresCollector : MonoBehaviour {

    public static ScoresCollector Instance;
    public int Scores;
    public float LevelTime = 60f;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        LevelTime -= Time.deltaTime;
        if (LevelTime < 0)
            LevelTime = 0;
    }

    void OnGUI()
    {
        GUI.Label(new Rect(Screen.width - 210, 10, 200, 30), "Scores: " + Scores + "  Time: " + LevelTime.ToString("0.0"));
    }
}
