// Stand-in for NGUI's UIPopupList: keeps its items and the selected value; the scene's change events are not raised, tests call the handlers.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value;
}
