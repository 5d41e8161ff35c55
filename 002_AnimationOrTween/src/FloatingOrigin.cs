/*
 * Keeps the scene near the world origin: once the main camera is more than threshold units out,
 * root objects and legacy particles shift back by the camera's position.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class FloatingOrigin: MonoBehaviour {
	public bool isActive = true;
	private bool isWarninged = false;
	private float threshold = 500.0f;

	void Awake() {
	  // Activation is forced on everywhere except the macOS editor, where the inspector value is
	  // kept.
	  if (Application.platform != RuntimePlatform.OSXEditor)
	     isActive = true;
	  if (!isActive) {
	     if (!isWarninged)
	        Debug.LogWarning ("Floating point disabled");
	     isWarninged = true;
	     return;
	  }
	}
  
	void Update () {
		if (isActive) CheckToMove();
	}
	
	private void CheckToMove() {
		Vector3 absoluteCameraPosition = Camera.main.transform.position;
		if (absoluteCameraPosition.magnitude > threshold) {
			Object[] sources= FindObjectsOfType(typeof(AudioSource));
			foreach (Object source in sources) {
				AudioSource temp = (AudioSource)source;
				temp.velocityUpdateMode = AudioVelocityUpdateMode.Dynamic;
			}
			
			// Example: a root camera at (600, 0, 0) exceeds 500, so every moved root shifts by
			// -600 on x and the camera lands at the origin.
			Object[] objects = FindObjectsOfType(typeof( Transform ));
			foreach (Object obj in objects) {
				Transform tr = (Transform)obj;
				
				// everything but 
				if( tr.parent == null && 
					tr.gameObject.layer != 9 &&	// Top GoTarget
					tr.gameObject.tag != "CloudManager") {
					
					tr.position -= absoluteCameraPosition;
				}
			}
			
			objects = FindObjectsOfType(typeof( ParticleEmitter ));
			foreach (Object obj in objects) {
				ParticleEmitter emitter = (ParticleEmitter)obj;
				bool temp = emitter.emit;
				// Emission pauses while particle positions are rewritten, then returns to its
				// previous state.
				emitter.emit = false;
				Particle[] resetParticles = emitter.particles;
				for (int i = 0; i < resetParticles.Length; ++i)
					resetParticles[i].position -= absoluteCameraPosition;
				emitter.particles = resetParticles;
				emitter.emit = temp;
			} 
		}
	}	
}
