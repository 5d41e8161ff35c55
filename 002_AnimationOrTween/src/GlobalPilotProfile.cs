/*
 * Holds the pilot's identity, G limit and separate offline and online career counters as statics,
 * and saves or restores them through PlayerPrefs. SaveSettings clamps the G limit to 12, replaces
 * a newly entered password with a salted derived-key string and writes every field. LoadSettings
 * uses the profileMaxG key as the sign of a saved profile and otherwise calls LoadDefault. The
 * same clamp runs on both paths, so profileMaxG leaves neither method above 12.
 */
using UnityEngine;
using System.Security.Cryptography;

public class GlobalPilotProfile : MonoBehaviour
{
	
	public enum UnitType { AIR, GND, NAVAL };
	
	public static string profileCallsign;
	public static string profileEmail;
	public static string profilePassword;
	public static float gGainFactor = 0.005f;
	public static float profileMaxG;
	
	/// <summary>
	/// The offline and online groups use matching key names with offline_ or online_ prefixes and
	/// are written and read in the same order; no method here adds to them.
	/// </summary>
	public static int offline_profile_AA_Kills;
	public static int offline_profile_AG_Kills;
	public static int offline_profile_NVAL_Kills;
	public static int offline_profile_Friendly_Kills;
	public static int offline_profile_total_points;
	public static int offline_profile_victory;
	public static int offline_profile_death;
	public static int offline_profile_ejection;
	public static int offline_profile_rescues;

	public static int online_profile_AA_Kills;
	public static int online_profile_AG_Kills;
	public static int online_profile_NVAL_Kills;
	public static int online_profile_Friendly_Kills;
	public static int online_profile_total_points;
	public static int online_profile_victory;
	public static int online_profile_death;
	public static int online_profile_ejection;
	public static int online_profile_rescues;
	
	public static void SaveSettings()
	{
		// Clamped before writing, so a value such as 15 set elsewhere is stored as 12.
		if(profileMaxG>12)
			profileMaxG=12;
		
		
		PlayerPrefs.SetString("profileCallsign",profileCallsign);
		PlayerPrefs.SetString("profileEmail",profileEmail);
		// A newly set password is kept only as a salted hash, the form LoadSettings reads back.
		if(!string.IsNullOrEmpty(profilePassword) && profilePassword != PlayerPrefs.GetString("profilePassword"))
			profilePassword = PasswordHash(profilePassword);
		// Comparing with the stored string keeps a password that is already hashed from being
		// hashed again on repeat saves; an empty password skips hashing.
		PlayerPrefs.SetString("profilePassword",profilePassword);
		PlayerPrefs.SetFloat("profileMaxG",profileMaxG);
		
		PlayerPrefs.SetInt("offline_profile_AA_Kills",offline_profile_AA_Kills);
		PlayerPrefs.SetInt("offline_profile_AG_Kills",offline_profile_AG_Kills);
		PlayerPrefs.SetInt("offline_profile_NVAL_Kills",offline_profile_NVAL_Kills);
		PlayerPrefs.SetInt("offline_profile_Friendly_Kills",offline_profile_Friendly_Kills);
		PlayerPrefs.SetInt("offline_profile_total_points",offline_profile_total_points);
		PlayerPrefs.SetInt("offline_profile_victory",offline_profile_victory);
		PlayerPrefs.SetInt("offline_profile_death",offline_profile_death);
		PlayerPrefs.SetInt("offline_profile_ejection",offline_profile_ejection);
		PlayerPrefs.SetInt("offline_profile_rescues",offline_profile_rescues);

		PlayerPrefs.SetInt("online_profile_AA_Kills",online_profile_AA_Kills);
		PlayerPrefs.SetInt("online_profile_AG_Kills",online_profile_AG_Kills);
		PlayerPrefs.SetInt("online_profile_NVAL_Kills",online_profile_NVAL_Kills);
		PlayerPrefs.SetInt("online_profile_Friendly_Kills",online_profile_Friendly_Kills);
		PlayerPrefs.SetInt("online_profile_total_points",online_profile_total_points);
		PlayerPrefs.SetInt("online_profile_victory",online_profile_victory);
		PlayerPrefs.SetInt("online_profile_death",online_profile_death);
		PlayerPrefs.SetInt("online_profile_ejection",online_profile_ejection);
		PlayerPrefs.SetInt("online_profile_rescues",online_profile_rescues);
	}
	public static void LoadSettings()
	{
		// All fields are read under this one key check; any counter key that is absent reads as 0.
		if(PlayerPrefs.HasKey("profileMaxG"))
		{
		profileCallsign = PlayerPrefs.GetString("profileCallsign");
		profileEmail = PlayerPrefs.GetString("profileEmail");
		profilePassword = PlayerPrefs.GetString("profilePassword");
		profileMaxG = PlayerPrefs.GetFloat("profileMaxG");
			
		// Applies the same 12 ceiling as SaveSettings to whatever value was stored.
		if(profileMaxG>12)
			profileMaxG=12;

		offline_profile_AA_Kills = PlayerPrefs.GetInt("offline_profile_AA_Kills");
		offline_profile_AG_Kills = PlayerPrefs.GetInt("offline_profile_AG_Kills");
		offline_profile_NVAL_Kills = PlayerPrefs.GetInt("offline_profile_NVAL_Kills");
		offline_profile_Friendly_Kills = PlayerPrefs.GetInt("offline_profile_Friendly_Kills");
		offline_profile_total_points = PlayerPrefs.GetInt("offline_profile_total_points");
		offline_profile_victory = PlayerPrefs.GetInt("offline_profile_victory");
		offline_profile_death = PlayerPrefs.GetInt("offline_profile_death");
		offline_profile_ejection = PlayerPrefs.GetInt("offline_profile_ejection");
		offline_profile_rescues = PlayerPrefs.GetInt("offline_profile_rescues");

		online_profile_AA_Kills = PlayerPrefs.GetInt("online_profile_AA_Kills");
		online_profile_AG_Kills = PlayerPrefs.GetInt("online_profile_AG_Kills");
		online_profile_NVAL_Kills = PlayerPrefs.GetInt("online_profile_NVAL_Kills");
		online_profile_Friendly_Kills = PlayerPrefs.GetInt("online_profile_Friendly_Kills");
		online_profile_total_points = PlayerPrefs.GetInt("online_profile_total_points");
		online_profile_victory = PlayerPrefs.GetInt("online_profile_victory");
		online_profile_death = PlayerPrefs.GetInt("online_profile_death");
		online_profile_ejection = PlayerPrefs.GetInt("online_profile_ejection");
		online_profile_rescues = PlayerPrefs.GetInt("online_profile_rescues");
		}
		else
		{
			LoadDefault();
		}
	}
	/// <summary>
	/// Resets the callsign, the G limit and all eighteen counters, leaving email and password as
	/// they were.
	/// </summary>
	public static void LoadDefault()
	{
		profileCallsign="Guest";
		
		// The default G limit depends on the running title: 3 for KOREA, 4.5 for any other.
		if(Global.gameTitle==GlobalDist.GameTitle.KOREA)
			profileMaxG=3;
		else
			profileMaxG=4.5f;

		offline_profile_AA_Kills=0;
		offline_profile_AG_Kills=0;
		offline_profile_NVAL_Kills=0;
		offline_profile_Friendly_Kills=0;
		offline_profile_total_points=0;
		offline_profile_victory=0;
		offline_profile_death=0;
		offline_profile_ejection=0;
		offline_profile_rescues=0;
		
		online_profile_AA_Kills=0;
		online_profile_AG_Kills=0;
		online_profile_NVAL_Kills=0;
		online_profile_Friendly_Kills=0;
		online_profile_total_points=0;
		online_profile_victory=0;
		online_profile_death=0;
		online_profile_ejection=0;
		online_profile_rescues=0;
	}

	/// <summary>
	/// Returns "salt:key" in Base64: 16 random salt bytes (24 characters), a colon, and a 32-byte
	/// key (44 characters) from Rfc2898DeriveBytes at 10000 iterations, 69 characters in all.
	/// Because the salt is new on each call, hashing the same password twice gives different
	/// strings, which is why SaveSettings compares against the stored value.
	/// </summary>
	static string PasswordHash(string password)
	{
		byte[] salt = new byte[16];
		new RNGCryptoServiceProvider().GetBytes(salt);
		return System.Convert.ToBase64String(salt) + ":" + System.Convert.ToBase64String(new Rfc2898DeriveBytes(password, salt, 10000).GetBytes(32));
	}

}
