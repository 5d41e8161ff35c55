using UnityEngine;

public class ActionController : MonoBehaviour {
	
	//For externally driven AI
	public int brainActionIndex = 0;
	int brainActionIndex_prev = 0;
	
	public GameObject[] pilotActions;
	
	void OnEnable ()
	{
		//Just To Be Safe:
		transform.parent.BroadcastMessage("StartAutoPilot", SendMessageOptions.DontRequireReceiver);
		
		// Index must be within pilotActions; 0 needs at least one entry.
		pilotActions[brainActionIndex].SetActive(true);
	}
	
	void OnDisable ()
	{
		brainActionIndex = 0;
		
		foreach (GameObject action in pilotActions) 
		{
			action.SetActive(false);
		}
	}
	
	void Update () 
	{
		////AI actions can also be defined/assigned from outside:
		if (brainActionIndex != brainActionIndex_prev)
		{
			brainActionIndex_prev = brainActionIndex;
			
			foreach (GameObject action in pilotActions) 
			{
				action.SetActive(false);
			}
			
			pilotActions[brainActionIndex].SetActive(true);
		}
	
	}
	
}
