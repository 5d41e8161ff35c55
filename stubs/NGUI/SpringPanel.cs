// Stand-in for NGUI's SpringPanel: Begin springs the object's local position to the target over the next frames, then stops there.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
			sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		// Closes the same share of the gap each second whatever the frame rate.
		float k = 1f - Mathf.Exp(-strength * Time.deltaTime);
		Vector3 p = Vector3.Lerp(transform.localPosition, target, k);
		if ((p - target).sqrMagnitude < 0.0001f)
		{
			p = target;
			enabled = false;
		}
		transform.localPosition = p;
	}
}
