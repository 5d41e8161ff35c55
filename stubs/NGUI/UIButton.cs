// Stand-in for NGUI's UIButton: the project only shows and hides its GameObject.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
