/*
 * Fades a blip from opaque to transparent in its own colour, using its renderer or else its first
 * child's, and removes its sphere collider one second after start so overlap searches stop finding
 * it.
 */
using UnityEngine;

public class BlipFading : MonoBehaviour
{
	public float fadeSpeed = 1.0f;
	
	Color color;
	Color startColor;
	Color endColor;
	
	// Use this for initialization
	void Start () {
		Color tempColor;
		if(renderer) tempColor = gameObject.renderer.material.GetColor("_Color");
		else tempColor = gameObject.transform.GetChild(0).renderer.material.GetColor("_Color");
		
		startColor = new Color(tempColor.r, tempColor.g, tempColor.b, 1.0f);
		endColor = new Color(tempColor.r, tempColor.g, tempColor.b, 0.0f);
		color = startColor;
		Invoke("LateStart", 1.0f);
	}
	
	void LateStart(){
		Destroy(gameObject.GetComponent<SphereCollider>());
	}
	
	// Update is called once per frame
	void Update () {
		// Lerping from the current colour gives an exponential fade that nears zero alpha but
		// never reaches it.
		color = Color.Lerp(color, endColor, Time.deltaTime*fadeSpeed);
		if(renderer){
			renderer.material.SetColor("_Color", color);
		}else if(gameObject.transform.GetChild(0).renderer){
			gameObject.transform.GetChild(0).renderer.material.SetColor("_Color", color);
		}
	}
}
