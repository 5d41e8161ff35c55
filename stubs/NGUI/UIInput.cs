// Stand-in for NGUI's UIInput (text field): keeps the typed value, draws nothing.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";
}
