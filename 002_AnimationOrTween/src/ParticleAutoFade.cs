/*
 * The first time FadeSmokeParticle runs, emission stops, the emitter is unparented and
 * TimedDestroy removes it 30 seconds later.
 */
using UnityEngine;

public class ParticleAutoFade : MonoBehaviour {
    public ParticleEmitter particleEmiter;	
    bool isDone;
	
	void FadeSmokeParticle () {
		if (particleEmiter!=null && !isDone) {
			isDone = true;
	        particleEmiter.emit = false;
	        particleEmiter.transform.parent = null;
	 		particleEmiter.gameObject.AddComponent<TimedDestroy>();
		}
    }
}
