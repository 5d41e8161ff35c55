/*
 * Places a gunsight over the aim point, but only while the main camera is named cameraTail. Each
 * frame, Update projects tGunAim into viewport space. When the point lies ahead and inside the
 * central 0.1–0.9 band, the HUD camera's viewport rectangle is centred on it; otherwise the HUD
 * camera is disabled. OnGUI draws the gunsight texture at the same point in screen pixels.
 */
using UnityEngine;


public class GunsightController : MonoBehaviour {
	public Camera HUDCam;
	public Transform tGunAim;
	public Vector3 extHUDpos;
	
	public Texture2D textureGunsight;
	public float textureWidth = 32;
	public float textureHeight = 32;
	
	private float x,y;
	private float H,W;
	
	// Use this for initialization
	void Start () {
		if(HUDCam){
			// The HUD camera's initial viewport size is kept, so later moves only shift the
			// rectangle.
			H = HUDCam.rect.height ;
			W = HUDCam.rect.width;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(HUDCam == null){
			return;
		}
		
		if(Camera.main.name == "cameraTail"){
			HUDCam.enabled = true;
			extHUDpos = Camera.main.WorldToViewportPoint(tGunAim.position);
			if(extHUDpos.z >= 0 && extHUDpos.x >= 0.1f && extHUDpos.x <= 0.9f && extHUDpos.y >= 0.1f && extHUDpos.y <= 0.9f){
				// Example: with a 0.2-wide rectangle and the aim at x 0.5, the rectangle starts at
				// 0.4 and is centred on the aim.
				x = extHUDpos.x - W / 2;
				y = extHUDpos.y - H / 2;
				if(HUDCam){
					HUDCam.rect = new Rect(x,y,W,H);
				}
			}else{
				if(HUDCam){
					HUDCam.enabled = false;
				}
			}
		}else{
			if(HUDCam){
				HUDCam.enabled = false;
			}
		}
	}
	
	
	void OnGUI(){
		if(textureGunsight == null){
			return;
		}
		
		if(Camera.main.name == "cameraTail"){
			extHUDpos = Camera.main.WorldToViewportPoint(tGunAim.position);
			if(extHUDpos.z >= 0 && extHUDpos.x >= 0.1f && extHUDpos.x <= 0.9f && extHUDpos.y >= 0.1f && extHUDpos.y <= 0.9f){
				x = extHUDpos.x * Screen.width;
				// GUI y grows downward while viewport y grows upward, so the value is flipped;
				// e.g. viewport y 0.25 on an 800-pixel screen gives 600.
				y = Screen.height - extHUDpos.y * Screen.height;
				if(textureGunsight){
					GUI.DrawTexture(new Rect(x - textureWidth/2, y- textureHeight/2, textureWidth,textureHeight),textureGunsight);
				}
			}else{
			}
		}else{
		}
	}
	
	
	/** Network Events Handling **/
	void PilotEjected(){
		gameObject.SetActive(false);
	}
}
