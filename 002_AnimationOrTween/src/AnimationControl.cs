/*
 * Sets the playback speed of one clip once, at start.
 */
using UnityEngine;

public class AnimationControl : MonoBehaviour {

	public Animation ani;

	public float speed;
	public AnimationClip clip;

	// Use this for initialization
	void  Start ()
	{
		ani[clip.name].speed = speed;
	}
}
