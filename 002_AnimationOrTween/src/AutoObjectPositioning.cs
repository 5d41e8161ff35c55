/*
 * At start, finds a scene object by name and copies the reference transform's position and
 * rotation onto it. Nothing happens if no object has that name.
 */
using UnityEngine;

public class AutoObjectPositioning : MonoBehaviour {

    public string objName;
    public Transform tRef;

	void Start () {
        var g = GameObject.Find(objName);
        if (g != null)
        {
            g.transform.position = tRef.position;
            g.transform.eulerAngles = tRef.eulerAngles;
        }
	}
}
