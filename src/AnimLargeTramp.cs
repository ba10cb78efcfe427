/*
 * When an object named "Cube" enters this trigger, plays the jump sound and the snowboarder's jump
 * animation, and awards Scores through a popup and the shared ScoresCollector total.
 */
using UnityEngine;

public class AnimLargeTramp : MonoBehaviour {

        public Transform snowborder;
        public AudioClip audioJump;
        public AnimationClip animJump;
        public int Scores;
        public GameObject ScoresPrefab;

    void OnTriggerEnter(Collider myTrigger)
    {

        if (myTrigger.gameObject.name == "Cube")
        {
            SoundPlayer.PlaySound(audioJump.name);
            snowborder.animation.Play(animJump.name);

            // The popup only displays Scores; the running total is raised separately on the next
            // line.
            GameObject popup = Instantiate(ScoresPrefab, new Vector3(0.5f, 0.5f, 0), Quaternion.identity) as GameObject;
            popup.GetComponent<ScoresTextScript>().Scores = Scores;
            ScoresCollector.Instance.Scores += Scores;
        }

    }

}
