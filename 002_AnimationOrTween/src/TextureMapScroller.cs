/*
 * Scrolls this renderer's main texture with its position relative to sea level and rolls it to
 * match the aircraft's heading. It does so once a second after a half-second start.
 */
using UnityEngine;

public class TextureMapScroller : MonoBehaviour {
	
	public Transform	aircraft;
	public float uv_X,uv_Y;
	
	Transform 			tSeaLevel;
	Transform 			t;

	void Start () {
		t =	transform;
		tSeaLevel	= GameObject.FindGameObjectWithTag("SeaLevel").transform;
		InvokeRepeating("SlowUpdate", 0.5f, 1f);
	}
		
	void SlowUpdate () {
		// One offset unit is 200000 world units; e.g. 50000 units east of sea level gives uv_X
		// 0.25.
		uv_X	= (t.position.x - tSeaLevel.position.x)/200000f;
		uv_Y	= (t.position.z - tSeaLevel.position.z)/200000f;
		renderer.material.SetTextureOffset ("_MainTex", new Vector2(uv_X, uv_Y));
		t.localEulerAngles = new Vector3(0,0,aircraft.eulerAngles.y);
	}
}
