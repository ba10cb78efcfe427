/*
 * Disables shadow casting and receiving on every MeshRenderer on this object and its active
 * children, also in the editor.
 */
using UnityEngine;

[ExecuteInEditMode ()]
public class test123 : MonoBehaviour {
	// Use this for initialization
	void Start () {
        foreach(MeshRenderer item in transform.GetComponentsInChildren<MeshRenderer>()){
                item.receiveShadows = false;
                item.castShadows = false;
        }
    }
}
