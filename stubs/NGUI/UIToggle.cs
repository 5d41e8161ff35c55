// Stand-in for NGUI's UIToggle (check box): keeps its value; the scene's change events are not raised, tests call the handlers.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool value;
}
