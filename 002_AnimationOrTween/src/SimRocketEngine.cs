/*
 * Pushes a rigidbody along this object's forward axis at its position with a fixed force, from
 * Start until StopEngine fires duration seconds later.
 */
using UnityEngine;

public class SimRocketEngine : MonoBehaviour 
{

	public GameObject mainObject;
	public Rigidbody mainRigid;
	public bool act;
	
	public float duration = 5f;
	public float force = 2000f;
	
	private Transform t;
	
	void Start () {
	t=transform;		
	act=true;
	Invoke("StopEngine",duration);
	}
	
	void FixedUpdate () {
		if (!act)return;
		
		if(mainObject != null){
			// When mainObject is set, its Rigidbody replaces mainRigid on every step.
			mainRigid =mainObject.GetComponent<Rigidbody>();
		}
		
		if(mainRigid != null){
			mainRigid.AddForceAtPosition(t.forward *force, t.position);
		}
		
	}
	
	void StopEngine(){
		act = false;
	}
	
}
