/*
 * Scores the finished mission when the scene starts and adds the score and G gain to the pilot
 * profile's online or offline totals. It then saves the profile and fills the result labels, and
 * OK leaves for the next menu scene.
 */
using UnityEngine;

public class MissionResultController : MonoBehaviour 
{
	public UILabel txtFriendlyKills;
	public UILabel txtAirKill;
	public UILabel txtGroundKill;
	public UILabel txtEjections;
	public UILabel txtRescues;
	public UILabel txtDeaths;
	public UILabel txtVictories;
	public UILabel txtTotal;
	public UILabel txtGgain;
	
	void Start()
	{
		int total = 0;
		
		// Friendly kills cost 10 each, and the sum is multiplied by victories+1: 3 air, 2 ground,
		// 1 rescue, 1 death, 0 friendly and 1 victory give (3+2+1-1)*2 = 10.
		total = (GlobalGameSession.my_Air_kills + GlobalGameSession.my_Ground_kills + GlobalGameSession.my_Rescue - GlobalGameSession.my_Death - GlobalGameSession.my_FriendlyKills*10) * (GlobalGameSession.my_victories + 1);
		
		if (total < 0)
		{
			total = 0;	
		}
		
		// The G gain is added in either mode; only the points total is split by mode.
		GlobalPilotProfile.profileMaxG+= GlobalGameSession.gGain;
		if (Global.playOnlineMode)
		{
			GlobalPilotProfile.online_profile_total_points+= total;
		}
		else
		{
			GlobalPilotProfile.offline_profile_total_points+= total;	
		}
		GlobalPilotProfile.SaveSettings();
		
		txtFriendlyKills.text = GlobalGameSession.my_FriendlyKills.ToString();
		txtAirKill.text = GlobalGameSession.my_Air_kills.ToString();
		txtGroundKill.text = GlobalGameSession.my_Ground_kills.ToString();
		txtEjections.text = GlobalGameSession.my_Eject.ToString();
		txtRescues.text = GlobalGameSession.my_Rescue.ToString();
		txtDeaths.text = GlobalGameSession.my_Death.ToString();
		txtVictories.text = GlobalGameSession.my_victories.ToString();
		txtTotal.text = total.ToString();
		txtGgain.text = GlobalGameSession.gGain.ToString();
		
		if (Everyplay.IsSupported())
		{
			Everyplay.SetMetadata("score", total);	
		}
	}
	
	public void btnOK()
	{
		if (Global.gameTitle == GlobalDist.GameTitle.KOREA)
		{
			if (Global.playOnlineMode)
			{
				Application.LoadLevel("aircrafts");
			}
			else
			{
				Application.LoadLevel("single_player");	
			}
		}
		else
		{
			Application.LoadLevel("aircrafts");	
		}
	}
}
