/*
 * Produces a wind vector for the player from a chosen compass direction. Every five seconds
 * SlowUpdate picks a new target, with a random strength between vWindMin and vWindMax on each axis
 * of that direction. Each physics step the current wind eases toward that target and is broadcast
 * as SetWind to the object tagged Player, which is looked up when missing.
 */
using UnityEngine;

public class SimWind : MonoBehaviour {

	public enum WindDirection{N, S, E, W, NE, NW, SE, SW, Calm};
	public WindDirection windDir;
	public Vector3 vWind;
	public Vector3 v;
	public float vWindMax = 10.0f;
	public float vWindMin = 1.0f;
	private float xDir;
	private float zDir;
	public GameObject player;
	// Use this for initialization
	void Start () {
		InvokeRepeating("SlowUpdate",0,5);
	}
	
	
	void SlowUpdate()
	{
		switch (windDir) {
			case WindDirection.N:
				xDir = 0;
				zDir = 1;
				break;
			case WindDirection.S:
				xDir = 0;
				zDir = -1;
				break;
			case WindDirection.E:
				xDir = 1;
				zDir = 0;
				break;
			case WindDirection.W:
				xDir = -1;
				zDir = 0;
				break;
			case WindDirection.NE:
				xDir = 1;
				zDir = 1;
				break;
			case WindDirection.NW:
				xDir = -1;
				zDir = 1;
				break;
			case WindDirection.SE:
				xDir = 1;
				zDir = -1;
				break;
			case WindDirection.SW:
				xDir = -1;
				zDir = -1;
				break;
			case WindDirection.Calm:
				xDir = 0;
				zDir = 0;
				break;
		}
		// Each axis gets its own strength and diagonals are not normalised, so NE with both rolls
		// at 10 gives (10, 0, 10), about 14.1 in magnitude.
		v = new Vector3(Random.Range(vWindMin,vWindMax)*xDir,0,Random.Range(vWindMin,vWindMax)*zDir);
		
	}
	
	void FixedUpdate()
	{
		// A factor of deltaTime*0.1 makes the wind shift over many seconds.
		vWind = Vector3.Lerp(vWind,v,Time.deltaTime*0.1f);
		if(player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
			// The step that finds the player skips the broadcast; sending begins on the next step.
			return;
		}
		player.BroadcastMessage("SetWind",vWind,SendMessageOptions.DontRequireReceiver);
	}
}
