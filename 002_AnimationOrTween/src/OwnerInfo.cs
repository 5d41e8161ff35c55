/*
 * Holds an owner name, which the SetOwnerName message sets.
 */
using UnityEngine;

public class OwnerInfo : MonoBehaviour {

	public string ownerName;
	
	void SetOwnerName(string name) 
	{
		ownerName = name;
	}
}
