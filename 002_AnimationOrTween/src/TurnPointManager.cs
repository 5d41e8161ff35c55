/*
 * Runs a checkpoint race. In competition mode only the current turn point is active; otherwise all
 * are hidden. Each TurnPointReached message moves the race to the next point and reports it. On
 * the last point it reports RaceFinished once.
 */
using UnityEngine;

public class TurnPointManager : MonoBehaviour {

	public	GameObject	competitionManager;
	public	Transform	startPoint;
	public	GameObject[]TurnPoints;
	public 	int 		currentTP = 0;
	public	bool		isFinished	= false;
					
	void Start () {
		if(PlayerPrefs.GetInt(Utils.keyCompetitionMode) == 1)
		{
			SetCurrentTP(0);
		}
		else
		{
			foreach(GameObject go in TurnPoints)	go.SetActive(false);
		}
		
		competitionManager = GameObject.FindGameObjectWithTag("CompetitionManager");
	}
	
	void SetCurrentTP(int iTP)
	{
		for(int i=0;i<TurnPoints.Length;i++)
		{
			if(i==iTP)	TurnPoints[i].SetActive(true);
			else		TurnPoints[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Any reached message advances the race. With three points: reaching 0 reports 1, reaching 1
	/// reports 2, and reaching 2 sends RaceFinished.
	/// </summary>
	void TurnPointReached () {
		if(currentTP < TurnPoints.Length-1)
		{
			competitionManager.BroadcastMessage("TurnPointReached", currentTP + 1);
			currentTP++;
			SetCurrentTP(currentTP);
			
		}
		else if(isFinished==false)
		{
			competitionManager.BroadcastMessage("RaceFinished");
			isFinished	= true;
		}
	}
}
