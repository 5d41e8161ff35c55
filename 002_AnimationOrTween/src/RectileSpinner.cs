/*
 * Spins tDiamondRoot about z in 18-degree steps on a repeating invoke, wrapping back to 0 after 20
 * steps.
 */
using UnityEngine;

public class RectileSpinner : MonoBehaviour {

	public Transform tDiamondRoot;
	// Use this for initialization
	void Start () {
		InvokeRepeating("FastUpdate", 0.01f , 0.001f);
	}
	
	private float angle;
	void FastUpdate () {
	
		angle+=18;
		if(angle == 360)
			angle = 0;
		
		tDiamondRoot.localEulerAngles = new Vector3(0,0,angle);
	
	}
	
}
