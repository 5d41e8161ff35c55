/*
 * Picks one defensive action at random from the low, mid or high altitude band on enable. On
 * disable it switches every band's actions off and reports OnDefendCompleted upward.
 */
using UnityEngine;

public class ActionDefense : MonoBehaviour {

    public SimAircraft aircraft;
    public GameObject[] lowALT_actions;
    public GameObject[] highALT_actions;
    public GameObject[] midALT_actions;
    
    public float lowALT = 2000;
	public float hiALT = 5000;
    
	void OnEnable ()
	{        
        // With the defaults, below 2000 is low, above 5000 is high, and 2000 to 5000 inclusive is
        // mid; the chosen band's array must not be empty.
        if (aircraft.altitude < lowALT) 
		{
			lowALT_actions[Random.Range(0, lowALT_actions.Length)].SetActive(true);
        }
        else if (aircraft.altitude > hiALT) 
		{
			highALT_actions[Random.Range(0, highALT_actions.Length)].SetActive(true);
        }
        else 
		{
			midALT_actions[Random.Range(0, midALT_actions.Length)].SetActive(true);
        }
	}
	
	void OnDisable ()
	{
		// Disables every member of each band, so the one enabled in OnEnable is among them.
		foreach (GameObject action in lowALT_actions) action.SetActive(false);
        foreach (GameObject action in highALT_actions) action.SetActive(false);
        foreach (GameObject action in midALT_actions) action.SetActive(false);
		
		SendMessageUpwards("OnDefendCompleted");
	}
	
	void ActionCompleted ()
	{
		if (gameObject.activeSelf)
			gameObject.SetActive(false);
	}

}
