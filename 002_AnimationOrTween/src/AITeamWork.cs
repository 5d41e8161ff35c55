/*
 * Groups AI planes into a team by callsign and relays messages among them. Awake appends "_" plus
 * the callsign to the object's name. Every 3 seconds SlowUpdate rescans all AITeamWork objects and
 * nulls this object and those whose name lacks the callsign, so teammates keeps null slots and
 * teamMateCount counts the rest. sendMessage broadcasts a message to each teammate with this
 * object as argument, and checkEngage answers such a query with TeamEngaging or ClearToEngage.
 */
using UnityEngine;

public class AITeamWork : MonoBehaviour {

	public string callsign = "Enfield";
	public GameObject targetEngaging;
	public int teamMateCount;
	public AITeamWork[] teammates;
	
	void Awake ()
	{
		gameObject.name = gameObject.name + "_" + callsign;
	}
	
	void Start ()
	{
		InvokeRepeating ("SlowUpdate", 3,3);
	}
	
	void SlowUpdate ()
	{
		AITeamWork[] _teammates = FindObjectsOfType<AITeamWork>();
		
		for (int i=0; i<_teammates.Length; i++)
		{
			if (!_teammates[i].name.Contains(callsign) || _teammates[i].gameObject.GetInstanceID() == gameObject.GetInstanceID())
				_teammates[i] = null;
		}
		
		teammates = _teammates;
		
		teamMateCount = 0;
		
		for (int i=0; i<teammates.Length; i++)
		{
			if (teammates[i] != null)
			{
				teamMateCount++;
			}
		}
	}
	
	void sendMessage(string message)
	{
		foreach (AITeamWork teammate in teammates)
		{
			if (teammate != null)
			{
				teammate.BroadcastMessage(message, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void checkEngage (GameObject source)
	{
		if (targetEngaging)
		{
			source.BroadcastMessage("TeamEngaging", targetEngaging, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			source.BroadcastMessage("ClearToEngage", SendMessageOptions.DontRequireReceiver);
		}
	}
}
