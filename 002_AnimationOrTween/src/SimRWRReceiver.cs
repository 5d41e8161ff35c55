/*
 * Radar warning display on the aircraft being targeted. RWR_Vector_LOCK, LAUNCH and SEARCH
 * messages bring the emitter's position relative to the SeaLevel object. Each adds that position
 * back and turns the private tLooker child toward it, so its local yaw is the bearing in this
 * aircraft's frame. That bearing orients a temporary vector marker and, for search, picks which
 * quadrant lights to turn on. Lock plays a looping tone that SlowUpdate stops after about five
 * quiet seconds, while launch and search play one-shot sounds.
 */
using UnityEngine;

public class SimRWRReceiver : MonoBehaviour {
	
	public GameObject vector_LOCK_prefab;
	public GameObject vector_LAUNCH_prefab;
	public GameObject vector_SEARCH_prefab;
	public Color lightOn = Color.white;
	public Color lightOff = Color.black;
	public Renderer renLightLeftFront;
	public Renderer renLightRightFront;
	public Renderer renLightRightBack;
	public Renderer renLightLeftBack;
	public AudioClip aud_LOCK;
	public AudioClip aud_LAUNCH;
	public AudioClip aud_SEARCH;
	
	private Transform t;
	private Transform tLooker;
	private Transform tSeaLevel;
	
	private int timer;
	
	public float blipDelay = 1f;
	public float volume = 0.75f;
	
	public enum RWRType {LOCK = 0, LAUNCH = 1, SEARCH = 2};
	
	void Start () {
		// Needs an object tagged SeaLevel in the scene, and an AudioSource on this object.
		tSeaLevel = GameObject.FindGameObjectWithTag("SeaLevel").transform;
		audio.volume = volume;
		InvokeRepeating("SlowUpdate", 1, 1);
		if(vector_LOCK_prefab)
			vector_LOCK_prefab.SetActive(false);
		
		if(vector_LAUNCH_prefab)
			vector_LAUNCH_prefab.SetActive(false);
		
		if(vector_SEARCH_prefab)
			vector_SEARCH_prefab.SetActive(false);
		
		t = transform;
		// A fresh child at the origin is used only to measure bearings in this transform's local
		// frame.
		tLooker = new GameObject().transform;
		tLooker.parent = t;
		tLooker.localPosition = Vector3.zero;
		allLightOff();
	}
	
	void SlowUpdate () {
		// Runs once a second; each lock resets timer to 5, so the loop stops four to five seconds
		// after the last lock message.
		if (timer > 0) {
			timer--;
			if (timer == 0) {
				audio.Stop();
				audio.loop = false;
			}
		}
	}
	
	void PlayLoop (AudioClip sound) {
		audio.clip = sound;
		audio.loop = true;
		audio.Play();
		timer = 5;
	}
	
	void RWR_Vector_LOCK (Vector3 relPos) {
		
		// Adding SeaLevel back restores the world position that the sender subtracted.
		Vector3 targetPos = relPos + tSeaLevel.position;
		
		tLooker.LookAt(targetPos);
		
		if(vector_LOCK_prefab)
			DrawVector(vector_LOCK_prefab, blipDelay*5f);
		
		allLightOn();
		// A pending switch-off is not pushed back, so the lights go dark 5 × blipDelay after the
		// first warning of a burst, even if more arrive.
		if (!IsInvoking("allLightOff")) {
			Invoke("allLightOff", blipDelay * 5f);
		}

        PlayLoop(aud_LOCK);

	}
	
	void RWR_Vector_LAUNCH (Vector3 relPos) {
		
		Vector3 targetPos = relPos + tSeaLevel.position;
		
		tLooker.LookAt(targetPos);

		if(vector_LAUNCH_prefab)
			DrawVector(vector_LAUNCH_prefab, blipDelay*5f);
		
		allLightOn();
		
		if (!IsInvoking("allLightOff")) {
			Invoke("allLightOff", blipDelay * 5f);
			
		}
		// Unlike a lock, a launch plays once and does not touch the loop timer.
		audio.PlayOneShot(aud_LAUNCH);
	}
	
	void RWR_Vector_SEARCH (Vector3 relPos) {
		
		Vector3 targetPos = relPos + tSeaLevel.position;
		
		tLooker.LookAt(targetPos);
		
		if(vector_SEARCH_prefab)
			DrawVector(vector_SEARCH_prefab, blipDelay*5f);
		
		DisplayLightSearch(blipDelay * 5);
		
		
		audio.PlayOneShot(aud_SEARCH);
		
		
	}
	
	void DrawVector (GameObject vector_prefab, float _blipDelay) {
		
		GameObject vector = (GameObject)Instantiate(vector_prefab);
		vector.SetActive(true);
		vector.transform.parent = t;
		vector.transform.localPosition = Vector3.zero;
		// The marker is turned by the negative bearing about Z, so a target at yaw 90 gives a
		// rotation of -90.
		vector.transform.localEulerAngles = new Vector3(0, 0, -tLooker.localEulerAngles.y);
		AutoDestroySharp autoDestroyScript = vector.AddComponent<AutoDestroySharp>();
		// The marker removes itself after the given time, five blip delays for every warning type.
		autoDestroyScript.time = _blipDelay;
	}
	
	void DisplayLightSearch (float _blipDelay) {
		
		// Sectors by yaw: right front 350–100, right back 80–190, left back 170–280, left front
		// 260–10. The overlaps light two lamps: yaw 85 lights both right lamps, and yaw 355 lights
		// both front lamps.
		allLightOff();
		
		// right front
		if (tLooker.localEulerAngles.y >= 0 && tLooker.localEulerAngles.y < 100 || tLooker.localEulerAngles.y >= 350 && tLooker.localEulerAngles.y < 360) {
			if(renLightRightFront)
				renLightRightFront.material.SetColor("_Color", lightOn);
		}
		
		// right back
		if (tLooker.localEulerAngles.y>=80) {
			if (tLooker.localEulerAngles.y < 190) {
				
				if(renLightRightBack)
					renLightRightBack.material.SetColor("_Color", lightOn);
			}
		}
		
		// left back
		if (tLooker.localEulerAngles.y >= 170) {
			if (tLooker.localEulerAngles.y < 280) {
				
				if(renLightLeftBack)
					renLightLeftBack.material.SetColor("_Color", lightOn);
			}
		}
		
		// left front
		if (tLooker.localEulerAngles.y >= 260 && tLooker.localEulerAngles.y < 360 || tLooker.localEulerAngles.y >= 0 && tLooker.localEulerAngles.y < 10) {
			
			if(renLightLeftFront)
				renLightLeftFront.material.SetColor("_Color", lightOn);
				
		}
		
		if (!IsInvoking("allLightOff")) {
			Invoke("allLightOff", _blipDelay);
		}
		
	}
	
	void allLightOff () {
		
		if(renLightRightFront)
			renLightRightFront.material.SetColor("_Color", lightOff);
		
		if(renLightLeftFront)
			renLightLeftFront.material.SetColor("_Color", lightOff);
		
		if(renLightRightBack)
			renLightRightBack.material.SetColor("_Color", lightOff);
		
		if(renLightLeftBack)
			renLightLeftBack.material.SetColor("_Color", lightOff);
		
		
	}
	
	void allLightOn () {
		
		if(renLightRightFront)
			renLightRightFront.material.SetColor("_Color", lightOn);
		
		if(renLightLeftFront)
			renLightLeftFront.material.SetColor("_Color", lightOn);
		
		if(renLightRightBack)
			renLightRightBack.material.SetColor("_Color", lightOn);
		
		if(renLightLeftBack)
			renLightLeftBack.material.SetColor("_Color", lightOn);
		
		
	}
	
	void PilotEjected () {
		
		// Ejection removes the whole receiver object.
		Destroy(gameObject);
		
	}
}
