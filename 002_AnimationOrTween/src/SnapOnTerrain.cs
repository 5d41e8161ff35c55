/*
 * Offline, gives the object a forward launch speed. Online, sets it on the terrain. SnapOn
 * raycasts straight down against layer 8 only, moves the object to the hit point minus offset, and
 * tilts it to the surface normal. Only objects tagged Player keep their original heading.
 */
using UnityEngine;

public class SnapOnTerrain : MonoBehaviour 
{
	public Vector3 offset;

	void Start () 
	{
		if(Global.onlineMode == Global.OnlineMode.OFFLINE){
			if(rigidbody){
				if (Global.gameTitle == GlobalDist.GameTitle.KOREA) {
					rigidbody.velocity = transform.forward * 150;
				}else{
					rigidbody.velocity = transform.forward * 250;
				}
			}
		}else{
			if(gameObject.tag == "Player"){
				SnapOn();
			}else{
				Invoke("SnapOn", 2);
			}
		}
	}
	
	void GameStart()
	{
		SnapOn();
	}
	
	void GameRestart()
	{
		SnapOn();
	}
	
    void SnapOn ()
	{
		RaycastHit hit;
		if( Physics.Raycast(transform.position, Vector3.down, out hit, 100000, 1 << 8) ){
			transform.position = hit.point - offset;
			
			float headingAng = transform.eulerAngles.y;
			transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);	
			if(gameObject.tag == "Player"){
				transform.eulerAngles = new Vector3(transform.eulerAngles.x, headingAng, transform.eulerAngles.z);
			}
		}
	}
}
