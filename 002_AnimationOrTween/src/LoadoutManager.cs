/*
 * Activates one weapons loadout. After a 2 s delay, all loadouts are deactivated; a local copy
 * then enables the one at Global.loadoutConfigID, broadcasts ReLoad and sends the ID upward. A
 * remote copy only enables the loadout given to UpdateLoadOutConfig.
 */
using UnityEngine;
using System.Collections;

public class LoadoutManager : MonoBehaviour {
	public WeaponsManager[] loadouts;
	public bool isRemote = false;
	public int configID = 0;
	private float delayTime = 2.0f; //make sure gameglobal state loaded

	// Use this for initialization
	void Start () {
		configID = Global.loadoutConfigID;
		Invoke("SlowStart",delayTime);
	}
	
	void SlowStart(){
		foreach (WeaponsManager wm in loadouts) {
			wm.gameObject.SetActive(false);
		}
		if(!isRemote){
			loadouts[configID].gameObject.SetActive(true);
			loadouts[configID].transform.parent.gameObject.BroadcastMessage("ReLoad");
			SendMessageUpwards("SetLoadoutConfig",configID);
		}
	}
	
	IEnumerator InitialStateSync(){
		if(!isRemote){
			yield return new WaitForSeconds(delayTime);
			SendMessageUpwards("SetLoadoutConfig",configID);
		}
	}
	
	/** Network event listerer **/
	void UpdateLoadOutConfig(int loadoutConfigID){
		if(isRemote){
			// The loadout ID must be a valid index into loadouts; other loadouts are left as they
			// are.
			loadouts[loadoutConfigID].gameObject.SetActive(true);
		}
	}
}
