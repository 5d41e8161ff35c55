// Stand-in for NGUI's UIRoot: the project only shows and hides its GameObject.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
