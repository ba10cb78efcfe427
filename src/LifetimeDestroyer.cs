using UnityEngine;

public class LifetimeDestroyer : MonoBehaviour {

    public float LifeTime;
    float timer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Only scaled time counts, so the object survives while the game is paused.
        if (timer > LifeTime)
            Destroy(gameObject);
        else timer += Time.deltaTime;
	}
}
