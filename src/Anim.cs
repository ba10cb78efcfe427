using UnityEngine;

public class Anim : MonoBehaviour {
	public float timerAnim = -1f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Replays the menu clip every five seconds, starting on the first frame.
		if (timerAnim < 0f) {
			gameObject.animation.Play ("menu");
			timerAnim = 5f;
		} else {
			timerAnim-=Time.deltaTime;
		}
	}
}
