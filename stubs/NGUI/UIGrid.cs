// Stand-in for NGUI's UIGrid: Reposition lays its active children out in one row or one column of cells, in child order.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public void Reposition()
	{
		int cell = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf)
				continue;
			// The child keeps its depth (z); rows go down (-y) as in NGUI.
			float z = t.localPosition.z;
			if (arrangement == Arrangement.Horizontal)
				t.localPosition = new Vector3(cellWidth * cell, 0f, z);
			else
				t.localPosition = new Vector3(0f, -cellHeight * cell, z);
			cell++;
		}
	}
}
