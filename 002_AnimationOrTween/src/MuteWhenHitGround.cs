/*
 * Mutes this object's audio when the first contact of a collision is with a collider on layer 8.
 */
using UnityEngine;

public class MuteWhenHitGround : MonoBehaviour
{
	private void OnCollisionEnter(Collision collision)
	{
		if(collision.contacts[0].otherCollider.gameObject.layer == 8)
			audio.mute=true;
	}
}
