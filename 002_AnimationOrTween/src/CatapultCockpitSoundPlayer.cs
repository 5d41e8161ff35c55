using UnityEngine;

//attach to cockpit camera (attached to VTOL_plus2:cockpit)
public class CatapultCockpitSoundPlayer : MonoBehaviour {
	/// <summary>
	/// Reached by message name; needs an AudioSource on this object.
	/// </summary>
	void CatapultLaunchSoundPlay(){
		audio.Play();
	}
}
