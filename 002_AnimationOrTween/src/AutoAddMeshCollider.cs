/*
 * Adds a MeshCollider to one child of parentTransform every 0.05 seconds, showing percent progress
 * on a tagged TextMesh. After the last child it hides the counter, stops repeating and sends
 * LoadMission upward.
 */
using UnityEngine;

public class AutoAddMeshCollider : MonoBehaviour {
	public Transform	parentTransform;
	
	//TextMesh
	public TextMesh		counterText;
	private int			counter;
	
	public bool			countProgress		=	true;
	// Use this for initialization
	void Start () {
		InvokeRepeating("AddMesh",0,0.05f);
		
		GameObject go		=	GameObject.FindGameObjectWithTag("CounterText");
		if(go){
			counterText		=	go.GetComponent<TextMesh>();
		}
	}
	
	void AddMesh(){
		if(countProgress){
			if(counterText!=null){
				// Shows the progress made before this child: at child 3 of 12 the text reads 25%.
				counterText.text	=	Mathf.Round(((float)counter / (float)parentTransform.childCount) * 100f).ToString() +"%";
			}
		}
		
		Transform t		=	parentTransform.GetChild(counter);
		// Children that already have a collider are skipped but still counted.
		if(t.collider == null){
			t.gameObject.AddComponent<MeshCollider>();
			if(t.renderer){
				t.renderer.castShadows		=	false;
			}
			if(t.renderer){
				t.renderer.receiveShadows	=	true;
			}		
		}
		
		counter++;
		// The counter reaches childCount only once, so LoadMission is sent a single time.
		if(counter >= parentTransform.childCount ){
			if(countProgress){
				if(counterText!=null){
					counterText.gameObject.SetActive(false);
				}
			}
			CancelInvoke("AddMesh");
			SendMessageUpwards("LoadMission", SendMessageOptions.DontRequireReceiver);
		}
	}
}
