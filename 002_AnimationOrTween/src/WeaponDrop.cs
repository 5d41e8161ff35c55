/*
 * Drops one load per Trigger from a cycling list, limited by a physics-tick counter, and reports
 * the remaining count upward as a weapon description. Jettison fires every load in reverse order
 * on a short timer.
 */
using UnityEngine;

public class WeaponDrop : MonoBehaviour {

	public string weaponDesc = "Mk7 Napalms";
	public int fullLoad = 4;
	public int count = 4;
	public GameObject[] loads;
	int rateCounter;
	/// <summary>
	/// Counted in FixedUpdate ticks, not seconds, so 500 at a 0.02 s step is about 10 seconds
	/// between drops.
	/// </summary>
	public float dropRate = 500;
	public bool willJettison;
	
	public float unitWeight;
	public float unitDrag;
	
	void Start() {
		// The count always starts full, whatever the inspector shows.
		count = fullLoad;
	}

	int nextLoad;
	/// <summary>
	/// Turns guidance off on every load and then on only for load index.
	/// </summary>
	void activeLoad( int index) {
		if( loads!=null) {
			for( int i=0; i < loads.Length; i++) {
				// Guidance ends up active only on the load about to be fired.
				if( loads[i]) {loads[i].BroadcastMessage("DeActivateGuide", SendMessageOptions.DontRequireReceiver);}
			}
			if( loads[index]) {
				loads[index].BroadcastMessage("ActivateGuide", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void FixedUpdate () {
		if( rateCounter < dropRate) {
			rateCounter++;
		}
	}
	
	void JettisonNow() {
		if( willJettison) {
			if( loads!=null) {
				// Spreads the jettison over about 2.4 seconds, so a fullLoad of 4 fires every 0.6
				// s.
				InvokeRepeating("JetRepeat", 0, 2.4f/fullLoad);
				count = 0;
				// JetRepeat counts down from the array length, so the last load goes first.
				jettisonIndex = loads.Length;
				
			}
		}
	}
	int jettisonIndex;
	void JetRepeat() {
		if( jettisonIndex >0) {
			jettisonIndex--;
			loads[jettisonIndex].BroadcastMessage("Fire");
			ReplyWithDesc();
		} else {
			CancelInvoke("JetRepeat");
		}
	}
	
	void Trigger() {
		// rateCounter starts at 0, so even the first drop waits the full dropRate ticks.
		if( rateCounter < dropRate) {return;}
		rateCounter = 0;
		if( count>0) {
			activeLoad(nextLoad);
			if( loads[nextLoad]) {
				loads[nextLoad].BroadcastMessage("Fire");
			}
			nextLoad++;
			count--;
			// Wraps the index back to the first load once the list is used up.
			if( nextLoad >= loads.Length) {nextLoad = 0;}
			ReplyWithDesc();
		}
	}

	void ReplyWithDesc() {
		// With unlimited fuel, drop tanks show OFF instead of a count.
		if (GlobalNetwork.isUnlimitedFuel && weaponDesc.Contains ("Drop Tanks")) {
			SendMessageUpwards("UpdateDesc", "OFF", SendMessageOptions.DontRequireReceiver);
		} else {
			SendMessageUpwards("UpdateDesc", weaponDesc + " x " + count, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void ReLoad() {
		count = fullLoad;
	}
	
	void NetworkFire() {
		if( count>0 ) {
			SendMessageUpwards("FireWeapon",SendMessageOptions.DontRequireReceiver);
		}
	}
	
}
