/*
 * Smoothly moves the object in x and y toward one of a list of preset transforms while keeping its
 * own z. An index selects the target. NextPosition and PrevPosition step the index and clamp it at
 * both ends. SetLastPos jumps to the final entry and remembers the old index, so the next
 * PrevPosition returns there.
 */
using UnityEngine;

public class CameraMover : MonoBehaviour {
	
	public Transform[] positions;
	Vector3 currentPos;
	public int currentIndex = 0;
	public float smooth = 50.0f;
	private int prevIndex = -1;
	void Start () {
		SetCurrentPos(currentIndex);
	}
	
	void FixedUpdate () {
		// Lerp clamps its factor, so with a 0.01 s step and smooth 50 each step halves the gap,
		// and a factor of 1 or more snaps straight to the target.
		transform.position = Vector3.Lerp(transform.position, currentPos, Time.fixedDeltaTime * smooth);
	}
	
	public void SetCurrentPos(int index)
	{
		currentIndex = index;
		// z is read from the current transform at call time, not from the preset.
		currentPos = new Vector3(positions[currentIndex].position.x, positions[currentIndex].position.y, transform.position.z);		
	}
	
	public int GetCurrentPos()
	{
		return currentIndex;
	}
	
	public void NextPosition()
	{
		currentIndex ++;
		if(currentIndex >= positions.Length)
		{
			currentIndex = positions.Length-1;
		}
		SetCurrentPos(currentIndex);
	}
	
	public void PrevPosition()
	{
		// A prevIndex of -1 means no position is remembered.
		if(prevIndex != -1)
		{
			SetCurrentPos(prevIndex);
			prevIndex = -1;
		}
		else {
			currentIndex --;
			if(currentIndex < 0)
			{
				currentIndex = 0;
			}
			SetCurrentPos(currentIndex);
		}
	}
	
	public void SetLastPos()
	{
		prevIndex = currentIndex;
		SetCurrentPos(positions.Length-1);
	}
}
