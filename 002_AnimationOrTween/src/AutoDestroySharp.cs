/*
 * Counts time down by frame time and destroys its object once it drops below zero.
 */
using UnityEngine;

public class AutoDestroySharp : MonoBehaviour {
	public float time;

	void Update () {
		time -= Time.deltaTime;
		if(time < 0)
		{
			GameObject.Destroy(gameObject);
		}
	}
}
