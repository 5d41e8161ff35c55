/*
 * Flip-book animation that swaps whole GameObjects six times a second: sit and stand each show one
 * fixed object, and run steps through runnings one frame per tick.
 */
using UnityEngine;
	
public class FastAnimation : MonoBehaviour {

	public GameObject stand;
	public GameObject sit;
	public GameObject[] runnings;

	public enum AniMode {
		Sit,
		Stand,
		Run
	}
	
	public AniMode aniMode = AniMode.Stand;
	
	private Renderer[] seq;
	private int	counter;


	void Start () {
		InvokeRepeating("SlowUpdate", 0f, (1f/6));
	}
	
	void SlowUpdate () {
		
	
		switch ( aniMode )
		{
			case AniMode.Run:
				stand.SetActive(false);
				sit.SetActive(false);
		
				// Hides the frame shown on the last tick, wrapping to the last one when counter is
				// 0; with three frames, counter 0 hides [2] and shows [0].
				if (counter - 1 >= 0)
					runnings[counter - 1].SetActive(false);
				else
					runnings[runnings.Length - 1].SetActive(false);

				runnings[counter].SetActive(true);
			
				counter++;		
				if (counter >= runnings.Length)
					counter = 0;			
				break;
			case AniMode.Sit:
				turnOffAllRuns();
				sit.SetActive(true);
				stand.SetActive(false);			
				break;
			case AniMode.Stand:
				turnOffAllRuns();
				sit.SetActive(false);
				stand.SetActive(true);			
				break;	
		
		}
		
		
	}
	
	void turnOffAllRuns() {	
	
		foreach( GameObject runn in runnings){
			runn.SetActive(false);
		}
	
	}

}
