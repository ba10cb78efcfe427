/*
 * Counts pickups. Start counts every object carrying ObjectTag. Each collision with one spawns the
 * optional Explosion, increments CurrentCount and destroys the object. Update switches the shared
 * UserInterface to Win once the count reaches the total.
 */
using UnityEngine;

public class Collectioner : MonoBehaviour {

    public GameObject Explosion;
    public string ObjectTag;
    public bool ShowInfo;
    public int TotalCount, CurrentCount;


	// Use this for initialization
	void Start () {
        // If no object carries the tag, TotalCount is 0 and the first Update already sets Win.
        TotalCount = GameObject.FindGameObjectsWithTag(ObjectTag).Length;
	}
	
	// Update is called once per frame
	void Update () {

        if (ShowInfo == true)
        {
            UserInterface.Instance.LeftUpText = CurrentCount.ToString() + "/" + TotalCount.ToString();

        }
        if((CurrentCount >= TotalCount) && (UserInterface.Instance.Mode != InterfaceMode.Win))
        {
            UserInterface.Instance.Mode = InterfaceMode.Win;
        }
	}

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == ObjectTag)
        {
            if (Explosion != null)
            {
                Instantiate(Explosion, other.transform.position, other.transform.rotation);
            }
            CurrentCount++;
            Destroy(other.gameObject);
        }
    }

}
