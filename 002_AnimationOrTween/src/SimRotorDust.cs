using UnityEngine;

/// <summary>
/// Puts dust on the ground below a helicopter, denser with more throttle and closer ground.
/// </summary>
public class SimRotorDust : MonoBehaviour {
// RUN DUST EFFEECT SCRIPT ON HELI
	public SimAircraftControl control;
	private Transform t;
	
	public LayerMask terrainMask;
	private RaycastHit hit;
	
	public ParticleEmitter peDustParticle;
	private GameObject goDustParticle;
	private Transform tDustParticle;
	
	public float maxDistance = 40f;
	public float denseFactor = 1f;
	
	void Start () {
		t=transform;
		tDustParticle = peDustParticle.transform;
		goDustParticle = tDustParticle.gameObject;
		goDustParticle.SetActive(false);
		
		  // Turned off altogether when the dust preference is 0 or unset.
		  if( PlayerPrefs.GetInt(Utils.keyDrawDust) == 0)
	    {
	      enabled=false;
	    }else{
	      enabled=true;
		}
	}
	
	void Update () {
		// calculate dust density floor by max distance & terrian distance
		// max dense if terrian proximity
		if(Physics.Raycast(t.position,-t.up, out hit, maxDistance , terrainMask.value)){
			// check floor material
			if(hit.collider.material.name != "Metal (Instance)"){
			
			    // Emission grows inversely with height: at 10 of a 40 reach it is four times
			    // throttle times denseFactor.
			    peDustParticle.maxEmission = control.inputThrottle * denseFactor * (maxDistance/hit.distance) ;
   				tDustParticle.position = hit.point;
				goDustParticle.SetActive(true);	
			}else{
				goDustParticle.SetActive(false);
			}

		}else{
			goDustParticle.SetActive(false);
		}
		
	}	

}
