/*
 * Moves a CharacterController each frame by moveDirection. While airborne, gravity is subtracted
 * from the vertical speed; when grounded, the vertical speed is zeroed. disable and
 * EnableSimpleController turn the controller off and on.
 */
using UnityEngine;

public class SimpleCharacterMotor : MonoBehaviour {
	public CharacterController 	charController;
	public bool 				isGrounded;
	public float 				gravity				=	9.8f;	
	public Vector3 				moveDirection 		= 	Vector3.zero;

	public bool					isEnable			=	true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(charController.enabled){
			isGrounded		=	charController.isGrounded;
			if(isGrounded){
				moveDirection.y = 0;
			}
			else{
				moveDirection.y	-=	gravity * Time.deltaTime;
			}
			// moveDirection is in local space and holds per-second speeds, so motion follows the
			// object's facing and scales with frame time.
			charController.Move(transform.TransformDirection(moveDirection) *  Time.deltaTime);
		}
	}
	
	
	void disable(){
		charController.enabled	=	false;
		isEnable				=	false;
	}
	
	void EnableSimpleController(){
		charController.enabled	=	true;
		isEnable				=	true;
	}
}
