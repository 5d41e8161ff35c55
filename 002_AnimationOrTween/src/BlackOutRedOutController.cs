/*
 * Fades a screen overlay and its audio with the player's g-load. Load at or above maxG eases
 * toward black, load below -maxNegG eases toward red, and anything between eases back to clear.
 * Both changes lerp at gSenseFactor, so the effect builds and clears gradually.
 */
using UnityEngine;

public class BlackOutRedOutController : MonoBehaviour {
	public Renderer			renderer;
	public Renderer			renderer1;

	public float			maxG;
	
	public float 			alfa;
	public float			maxAlfa;
	
	public float			redOut;
	public float			maxRedOut;

	public float			gLoad;

	public GameObject			player;

	private	bool			addG		=	false;

	private float			maxNegG	=	2.0f;
	
	private float			gSenseFactor=	0.5f;

	
	// Use this for initialization
	void Start () {
		renderer.enabled		=	false;
		// The pilot profile limit minus one; a result of zero or less falls back to 2.5.
		maxG					=	GlobalPilotProfile.profileMaxG - 1;
		if(maxG <= 0){
			maxG				=	2.5f;
		}
		audio.volume			=	0;
	}
	
	// Update is called once per frame
	void Update () {
		// Until a Player-tagged object exists, the overlay, audio, shared g-load and fade values
		// are reset every frame.
		if(player==null){
			player	=	GameObject.FindGameObjectWithTag("Player");
			renderer.enabled				=	false;
			renderer1.enabled				=	false;
			audio.volume					=	0;
			GlobalGameSession.gLoad			=	0;
			redOut							=	0;
			alfa							=	0;
			return;
		}

		audio.volume		=	alfa;

		if(GlobalNetwork.isNoBlackOut){
			return;	
		}

		gLoad		=	GlobalGameSession.gLoad;

		if(gLoad >= maxG){
			maxAlfa		=	1f;
			maxRedOut	=	0f;
			
			// addG makes the gain add once each time the load enters the over-limit state, and
			// only while maxG is at most 9.
			if(!addG && maxG <=9){
				addG		=	true;
				GlobalGameSession.gGain		+=	GlobalPilotProfile.gGainFactor;
			}
		}else{
			addG		=	false;
			if(gLoad < -maxNegG){
				maxAlfa			=	1f;
				maxRedOut		=	1.0f;	
			}else{
				maxAlfa			=	0f;
				maxRedOut		=	0f;
			}
		}

		redOut      =  	Mathf.Lerp(redOut, maxRedOut, Time.deltaTime * gSenseFactor);
		
		if(alfa>0.1f){
			renderer.enabled		=	true;	
			renderer1.enabled		=	true;
		}else{
			renderer.enabled		=	false;	
			renderer1.enabled		=	false;
		}
		// The HUD is hidden once the fade passes 0.7.
		if(alfa>0.7f){
			GlobalGameSession.displayHUD	=	false;	
		}else{
			GlobalGameSession.displayHUD	=	true;	
		}
		
		alfa		=	Mathf.Lerp(alfa, maxAlfa, Time.deltaTime * gSenseFactor);
		
		// The overlay shrinks as it darkens but not below 0.06; for example, alfa 0.5 gives scale
		// 0.5.
		float	alfaScale		=	Mathf.Max(1-alfa,0.06f);
		
		transform.localScale				=	new Vector3(alfaScale,alfaScale,alfaScale);
		
		renderer.material.SetColor("_Color", new Color(redOut,0,0, alfa ));	
	}
}
