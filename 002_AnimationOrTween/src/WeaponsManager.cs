/*
 * Selects among a vehicle's weapons and routes fire input to them. For the local player's vehicle,
 * OnEnable finds the weapon text and the fire, cannon and switch controls by tag and points them
 * at this object, so their TouchTap and TouchDown calls arrive here. SetWeapon wraps the index,
 * reports the choice upward unless remote, refreshes the description and gunsight, sends bomb
 * weight and drag, and disables the AI gunner at the chosen index. Remote and AI copies skip the
 * UI wiring.
 */
using UnityEngine;

public class WeaponsManager : MonoBehaviour {
	
	public GameObject[] Weapons;
	public GameObject[] Gunsights;
	public int cannonWeaponIndex;
	public int currentWeaponIndex;
	public bool useFireCannon = true;
	public string fireMessage = "Trigger";
	public string fireMessageCannon = "TriggerCannon";
	public AIGunner[] AIGunnersToDisable;

	public bool isRemote;
	public bool isAI;
	public TextMesh uiDisplayWeapon;
	public GameObject[] tapFires;
	public TouchReceiver tapFireCannon;
	public TouchReceiver tapWeapon;
	public bool haveJettison;
	
	void Awake() {
		if( isRemote) {
			// Children that handle SetRemoteMode switch to their remote behaviour; others ignore
			// it.
			BroadcastMessage("SetRemoteMode", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void Start() {
		if( isAI) { BroadcastMessage("SetAIMode", SendMessageOptions.DontRequireReceiver);}
	}

	void OnEnable() {
		if( isRemote || isAI) {return;}
		// UI wiring happens only when the direct parent is tagged Player.
		if( transform.parent.tag != "Player") {return;}
		uiDisplayWeapon = GameObject.FindGameObjectWithTag("uiDisplayWeapon").GetComponent<TextMesh>();
		tapFires = GameObject.FindGameObjectsWithTag("uiControlFire");
		foreach( GameObject fireCtl in tapFires) {
			TouchReceiver rec = fireCtl.GetComponent<TouchReceiver>();
			rec.touchEventTarget = gameObject;
		}
		tapFireCannon = GameObject.FindGameObjectWithTag("uiControlFireCannon").GetComponent<TouchReceiver>();
		tapFireCannon.touchEventTarget = gameObject;
		tapWeapon = GameObject.FindGameObjectWithTag("uiControlWeapon").GetComponent<TouchReceiver>();
		tapWeapon.touchEventTarget = gameObject;
		if( haveJettison && !isRemote) {
			if( transform.parent.tag == "Player") {
				Utils.AssignGUIbutton("uiControlJettison", gameObject);
			}
		}
		if( Weapons.Length > 0) {
			// The description is requested here and again inside SetWeapon.
			Weapons[currentWeaponIndex].BroadcastMessage("ReplyWithDesc", SendMessageOptions.DontRequireReceiver);
			SetGunSight( currentWeaponIndex);
			SetWeapon( currentWeaponIndex);
		}
		// With no weapons, the fire buttons and the weapon text are hidden.
		if( Weapons.Length == 0) {
			foreach( GameObject go in tapFires) {
				go.SetActive(false);
			}
			uiDisplayWeapon.gameObject.SetActive(false);
		} else if (Weapons.Length == 1){
		}
	}

	void OnDestroy() {
		// Releases the jettison button only for a local, Player-parented vehicle that has
		// jettison.
		if (!isRemote && haveJettison && transform.parent.tag == "Player") {
			Utils.ReleaseGUIbutton ("uiControlJettison");
		}
	}
	
	void TouchTap(string source) {
		// A tap also counts as a press, so a tap alone fires the weapon.
		TouchDown(source);
		if( source == "tapWeapon") {
			SetWeapon( currentWeaponIndex + 1);
		}
		if( source=="tapJettison") {
			BroadcastMessage("JettisonNow", SendMessageOptions.DontRequireReceiver);
			// Re-selects the current weapon so its description and weight refresh after the
			// jettison.
			SetWeapon( currentWeaponIndex);
            if ( !isRemote) {
                SendMessageUpwards("JettisonWeapon");
            }
		}
	}
	
	void UpdateDesc( string desc) {
		if( uiDisplayWeapon) {
			uiDisplayWeapon.text = desc;
		}
	}
	
	public void SetWeapon( int weaponIndex) {
		currentWeaponIndex = weaponIndex;
		// Only the upper end wraps, so with 3 weapons an index of 3 selects weapon 0.
		if( currentWeaponIndex >= Weapons.Length) {currentWeaponIndex = 0;}
		if( currentWeaponIndex == 1 ) {Debug.Log (Weapons[currentWeaponIndex].name );}
		if( !isRemote) {
			SendMessageUpwards("SelectWeapon", currentWeaponIndex, SendMessageOptions.DontRequireReceiver);
		}
		Weapons[currentWeaponIndex].BroadcastMessage("ReplyWithDesc", SendMessageOptions.DontRequireReceiver);
		SetGunSight( currentWeaponIndex);
		WeaponDrop wd = Weapons[currentWeaponIndex].GetComponent<WeaponDrop>();
		if( wd) {
			// Weight and drag of the chosen drop weapon go to every component under the parent
			// that handles these messages.
			transform.parent.BroadcastMessage("SetBombWeight", wd.unitWeight, SendMessageOptions.DontRequireReceiver);
			transform.parent.BroadcastMessage("SetBombDrag", wd.unitDrag, SendMessageOptions.DontRequireReceiver);
		}
		// All gunners are re-enabled first, then the one at the weapon index is disabled and its
		// gun turned back to zero.
		if( AIGunnersToDisable.Length > 0) {
			foreach( AIGunner gun in AIGunnersToDisable) {
				if( gun) {gun.enabled = true;}
			}
			if( AIGunnersToDisable[currentWeaponIndex]!=null) { 
				AIGunnersToDisable[currentWeaponIndex].enabled = false;
				AIGunnersToDisable[currentWeaponIndex].tGun.localEulerAngles = Vector3.zero;
			}
		}
	}
	
	void TouchDown(string source) {
		// Without a separate cannon, cannon taps become main-fire taps.
		if( !useFireCannon) {
			if(source == "tapFireCannon") {
				source = "tapFire";
			}
		}
		if( source == "tapFire") {
			// The local copy also sends NetworkFire, so a WeaponDrop with loads left asks its
			// parents to FireWeapon before the fire message is sent.
			if( !isRemote) {
				Weapons[currentWeaponIndex].BroadcastMessage("NetworkFire");
			}
			Weapons[currentWeaponIndex].BroadcastMessage( fireMessage);
		}
		if( source == "tapFireCannon") {
			// When the cannon is already selected, it fires once through the main path instead of
			// twice.
			if( currentWeaponIndex == cannonWeaponIndex) {
				TouchDown("tapFire");
				return;
			}
			if( !isRemote) {
				Weapons[cannonWeaponIndex].BroadcastMessage("NetworkFireCannon");
			}
			Weapons[cannonWeaponIndex].BroadcastMessage( fireMessageCannon);
		}
	}

	void SetGunSight( int index) {
		if(Gunsights.Length == 0) { return;}
		
		foreach( GameObject go in Gunsights) {
			if( go) {go.SetActive(false);} // off first then on only one below
		}
		
		Gunsights[index].SetActive(true);
	}

	void ReLoad() {
		if( !isRemote) {
			// Reload handling waits 2 seconds and runs only on the local copy.
			Invoke("LateReLoad", 2f);
		}
	}

	void LateReLoad() {
		if(!isAI) {
			// Tells the parent hierarchy the owning Photon player, then re-selects the weapon to
			// refresh its state.
			transform.parent.BroadcastMessage("SetOwnerPlayer", PhotonNetwork.player, SendMessageOptions.DontRequireReceiver);
			SetWeapon(currentWeaponIndex);
		}
	}
}
