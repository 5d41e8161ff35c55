/*
 * Marks itself reached the first time a Player-tagged collider enters its trigger and sends
 * TurnPointReached up to its parents; later entries are ignored.
 */
using UnityEngine;

public class TurnPoint : MonoBehaviour {

	public bool isReached = false;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player" && !isReached)
		{
			isReached = true;
			SendMessageUpwards("TurnPointReached");
		}
	}
}
