/*
 * After a 3 second arming delay, any trigger contact with an object on layer 8 or 27 to 31 sends
 * TotalDamage up the hierarchy.
 */
using UnityEngine;

public class RotorCollision : MonoBehaviour 
{
	public bool act = false;
	
	private void Start()
	{
		Invoke("SlowStart", 3);
	}
	
	private void SlowStart()
	{
		act = true;
	}
	
	private void OnTriggerEnter(Collider other) 
	{
		int layer = other.gameObject.layer;

		if(act)
		{
			if (layer == 8 ||
				layer == 27 || layer == 28 || layer == 29 || layer == 30 || layer == 31)
			{
				SendMessageUpwards("TotalDamage");
			}
		}
	}
		
}
