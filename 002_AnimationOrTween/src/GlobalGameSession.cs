/*
 * Per-session counters for kills, deaths, ejections, rescues and victories, plus g-load values and
 * a HUD flag.
 */
using UnityEngine;

public class GlobalGameSession : MonoBehaviour {
	
	public static bool	displayHUD = true;
	
	public static int 	my_Air_kills;
	public static int 	my_Ground_kills;
	public static int 	my_Naval_kills;
	public static int 	my_Death;
	public static int 	my_Eject;
	public static int 	my_Rescue;
	public static int 	my_FriendlyKills;
	public static int 	my_victories;
	
	public static float	gLoad;
	public static float	gGain;
	
	/// <summary>
	/// Zeroes every counter and both g values; displayHUD keeps its current value.
	/// </summary>
	public static void reset () {
		
		my_Air_kills = 0;
		my_Ground_kills = 0;
		my_Naval_kills = 0;
		my_Rescue = 0;
		my_Eject = 0;
		my_Death = 0;
		my_FriendlyKills = 0;
		my_victories = 0;
		
		gLoad = 0;
		gGain = 0;
	}
}
