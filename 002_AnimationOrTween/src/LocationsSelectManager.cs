/*
 * Handles taps on the location-choice screen. Next and Back step a position that stays within
 * 0..maxPos-1, hide the arrow at each end and move the camera to match. Fly disconnects from
 * Photon, moves the camera to position 3, waits three seconds, stores locationNames[position] and
 * loads scene 2. Main Menu sets the skip-splash flag that splashManager reads, then loads scene 0.
 */
using UnityEngine;
using System.Collections;

public class LocationsSelectManager : MonoBehaviour 
{
	public GameObject panel;
	public GameObject controls;
	public CameraMover camMover;
	public TouchReceiver btnBack;
	public TouchReceiver btnNext;
	public TouchReceiver btnSelect;
	public string[] locationNames;
	public NetworkStats netStats;
	
	public int position;
	/// <summary>
	/// With 2, position only takes 0 or 1, so locationNames needs at least two entries for Fly.
	/// </summary>
	int maxPos = 2;	
	
	// Use this for initialization
	void Start () 
	{
		btnNext.gameObject.SetActive(true);
		btnBack.gameObject.SetActive(false);
		UpdateNetworkStat();	
	}
	
	void UpdateNetworkStat()
	{
	}

	IEnumerator TouchTap(string source)
	{
		audio.Play();
		
		switch(source)
		{
			case "btnNext":
				position++;
				if (position >= (maxPos - 1))
				{
					position = maxPos - 1;
					btnNext.gameObject.SetActive(false);
				}
					UpdateNetworkStat();
				btnBack.gameObject.SetActive(true);
				
				camMover.SetCurrentPos(position);
			break;
			
			case "btnBack":
				position--;
				if (position <= 0)
				{
					position = 0;
					btnBack.gameObject.SetActive(false);
				}
					UpdateNetworkStat();
				btnNext.gameObject.SetActive(true);
				
				camMover.SetCurrentPos(position);
			break;
			
			case "btnFly":
				if (PhotonNetwork.connected)
				{
					PhotonNetwork.Disconnect();	
				}
				controls.SetActive(false);
				camMover.SetCurrentPos(3);
				
				yield return new WaitForSeconds(3.0f);
				
				PlayerPrefs.SetString(Utils.keyLocationName  , locationNames[position]);
				Global.TerrainPrefabName = locationNames[position];
				Application.LoadLevel(2);
			break;
			
			case "btnMainMenu":
				Destroy(panel);
				
				PlayerPrefs.SetInt(Utils.keySkipSplash , 1);	
				Resources.UnloadUnusedAssets();
				Application.LoadLevel(0);
			break;
		}
	}
}
