// Stand-in for NGUI's UILabel: keeps its text, draws nothing.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}
