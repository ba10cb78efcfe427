using UnityEngine;

/// <summary>
/// Has no behaviour, since both Unity callbacks are empty.
/// </summary>
public class SceneBeh : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update () {
	}
}
