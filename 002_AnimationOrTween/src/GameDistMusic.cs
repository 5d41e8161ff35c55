/*
 * Plays a looping music clip at Start when GlobalDist.gameDist, already set in
 * GameDistributionManager.Awake, matches this component's distribution.
 */
using UnityEngine;

public class GameDistMusic : MonoBehaviour
{
	public GlobalDist.GameDistribution gameDist;
	
	public AudioClip musicClip;
	
	public AudioSource player;
	
	// Use this for initialization
	void Start ()
	{
		if(GlobalDist.gameDist == gameDist)
		{
			player.clip = musicClip;
			player.loop = true;
			player.Play();
		}
	}
}
