using UnityEngine;

/// <summary>
/// Destroys its object timeOut seconds after Start, so a timeOut set after AddComponent counts.
/// </summary>
public class TimedDestroy : MonoBehaviour {
	public float timeOut = 30.0f;
	public bool detachChildren = false;
	void Start () {
		Invoke ("DestroyNow", timeOut);
	}	
	void DestroyNow () {
		if (detachChildren) {
			transform.DetachChildren ();
		}
		DestroyObject (gameObject);
	}
}
