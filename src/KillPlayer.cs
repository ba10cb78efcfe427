/*
 * When the collider named like Sportsmen hits this object, reports a loss to UserInterface and
 * mutes the main camera's audio.
 */
using UnityEngine;

public class KillPlayer : MonoBehaviour {

    public Transform Sportsmen;


    void OnCollisionEnter(Collision col)
    {
        if(col.collider.name == Sportsmen.name)
        {
            UserInterface.Instance.Loose();
            Camera.main.audio.mute = true;
        }
    }

}
