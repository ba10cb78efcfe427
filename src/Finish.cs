/*
 * When the collider named like Sportsmen enters this trigger, adds a time bonus shown in a popup
 * and starts the player's "finish" animation. Update then waits out the clip's length in scaled
 * time. After that it calls UserInterface.Win, sets timeScale to zero and mutes the main camera's
 * audio.
 */
using UnityEngine;

public class Finish : MonoBehaviour
{

    public AudioClip audioFinish;
    public Transform Sportsmen;
    public Transform PlayerModel;
    public GameObject ScoresPrefab;
    private float AnimationSpeed = 1;
    private bool AnimationStarts;
    private float AnimationLength, CurAnimationTime;
	// Use this for initialization
    void Start()
    {
        CurAnimationTime = 0;
        // The wait time is computed once from the clip length times AnimationSpeed; with speed 1,
        // it equals the clip length.
        AnimationLength = PlayerModel.animation["finish"].clip.length * AnimationSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        if (AnimationStarts == true)
        {
            CurAnimationTime += Time.deltaTime;
            if (CurAnimationTime > AnimationLength)
            {
                UserInterface.Instance.Win();
                // A timeScale of zero also makes PlayerMove drop control. Clearing AnimationStarts
                // below keeps Win from repeating.
                Time.timeScale = 0;
                Camera.main.audio.mute = true;
                AnimationStarts = false;
            }
        }

    }
    void OnTriggerEnter(Collider myTrigger)
    {

        if (myTrigger.name == Sportsmen.name)
        {
            float levelTime = ScoresCollector.Instance.LevelTime;

            // The bonus is 200 points per unit of LevelTime, truncated, so 12.34 gives 2468.
            int timeBonus = (int)(levelTime*200);
            GameObject popup = Instantiate(ScoresPrefab, new Vector3(0.5f, 0.5f, 0),Quaternion.identity) as GameObject;
            // This replaces the position passed to Instantiate, so this popup sits lower, at (0.5,
            // 0.2, 0).
            popup.transform.position = new Vector3(0.5f, 0.2f, 0);
            popup.GetComponent<ScoresTextScript>().Scores = timeBonus;
            ScoresCollector.Instance.Scores += timeBonus;
            PlayerModel.animation["finish"].speed = AnimationSpeed;
            PlayerModel.animation.Play("finish");
            AnimationStarts = true;
        }

    }
}
