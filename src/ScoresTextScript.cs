using UnityEngine;

/// <summary>
/// A score popup. Its position is a fraction of the screen, x from the left and y from the bottom.
/// </summary>
public class ScoresTextScript : MonoBehaviour {

    public int Scores;

    void OnGUI()
    {
        Vector3 position = transform.position;
        GUI.Label(new Rect(position.x * Screen.width - 50, (1 - position.y) * Screen.height - 15, 100, 30), "+" + Scores);
    }
}
