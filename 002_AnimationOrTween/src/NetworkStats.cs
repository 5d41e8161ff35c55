/*
 * Shows Photon player counts on a TextMesh, refreshed once a second while connected, and shows the
 * text captured in Awake while disconnected. QueryStats drops any current connection and
 * reconnects one second later, using the composed game version as the version string.
 */
using System.Collections;
using UnityEngine;

public class NetworkStats : MonoBehaviour
{
	public TextMesh		textDisplay;
	
	private string defaultText;
	
	public string 		networkName;
	void Awake()
	{
		defaultText = textDisplay.text;
	}
	
	// Use this for initialization
	void Start ()
	{
		InvokeRepeating("SlowUpdate",1.0f,1.0f);
		
		// Offline the text renderer is hidden, but SlowUpdate keeps running and writing the text.
		if(!Global.playOnlineMode)
			textDisplay.renderer.enabled=false;
	}
	
	public void QueryStats()
	{
		textDisplay.text = defaultText;
	
		networkName=Global.composeGameVersion();
		
		if(PhotonNetwork.connected)
			PhotonNetwork.Disconnect();
		
		BroadcastMessage("DelayConnect",1.0f);
	}
	IEnumerator DelayConnect(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		PhotonNetwork.ConnectUsingSettings(networkName);
	}
	
	void OnDestroy()
	{
		if(PhotonNetwork.connected)
			PhotonNetwork.Disconnect();
	}
	
	void SlowUpdate()
	{
		if(PhotonNetwork.connected)
		{
			int nbPlaying=0;
			int nbWaiting=0;
			
			
			RoomInfo[] roomList = PhotonNetwork.GetRoomList();
			
			
			// Players in open rooms add to nbPlaying and those in closed rooms add to nbWaiting.
			// Survival mode shows both totals on two lines; other modes show only the open-room
			// total.
			for(int i=0;i<roomList.Length;i++)
			{
				if(roomList[i].open)
					nbPlaying+=roomList[i].playerCount;
				else
					nbWaiting+=roomList[i].playerCount;
			}
			string text = string.Empty;
			if(Global.onlineMode==Global.OnlineMode.Survival)
			{
				text = nbPlaying.ToString()+" waiting\n";
				text += nbWaiting.ToString()+" playing";
			}
			else
				text =nbPlaying.ToString()+" playing";

			textDisplay.text=text;
		}
		else
			textDisplay.text=defaultText;
	}
	public void disable()
	{
		textDisplay.gameObject.SetActive(false);
	}
	
}
