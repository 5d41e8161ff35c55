using UnityEngine;

/// <summary>
/// Destroys its object timeOut seconds after Awake; changing timeOut later has no effect.
/// </summary>
public class TimedDestroy : MonoBehaviour {
	public float timeOut = 30.0f;
	public bool detachChildren = false;
	void Awake () {
		Invoke ("DestroyNow", timeOut);
	}	
	void DestroyNow () {
		if (detachChildren) {
			transform.DetachChildren ();
		}
		DestroyObject (gameObject);
	}
}
