/*
 * Shows only the loadout object at loadout_index and sends the Armaments entry with the same index
 * upward as SetArmamentText, so both arrays must line up by index.
 */
using UnityEngine;

public class AircraftLoadout : MonoBehaviour {
    public string[] Armaments;
	public GameObject[] loadOuts;

    public void ChangeLoadOut(int loadout_index)
	{
        Debug.Log(gameObject.name);
		
		foreach (GameObject lo in loadOuts)
		{
			lo.SetActive(false);
		}
		
		loadOuts[loadout_index].SetActive(true);
        SendMessageUpwards("SetArmamentText", Armaments[loadout_index]);
	}
}
