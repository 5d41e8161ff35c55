/*
 * Every five seconds, starting five seconds after Start, destroys its object if it has no
 * children.
 */
using UnityEngine;

public class AutoDestroyWhenEmpty : MonoBehaviour {

	void Start () {
		InvokeRepeating("SlowUpdate", 5, 5);
	}
	
	void SlowUpdate () {
		if(transform.childCount == 0)
        {
            GameObject.Destroy(gameObject);
        }
	}
}
