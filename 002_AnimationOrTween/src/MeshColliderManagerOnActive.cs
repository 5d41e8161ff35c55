/*
 * Gives each direct child a MeshCollider while this component is enabled and removes it when the
 * component is disabled, so collision follows the active state; deeper descendants are left alone.
 */
using UnityEngine;


public class MeshColliderManagerOnActive :MonoBehaviour
{
	void OnEnable () 
	{
		colliderForChildren(true);
	}
	
	void OnDisable()
	{
		colliderForChildren(false);
	}
	
	void colliderForChildren(bool status)
	{
		for (int x = 0; x < transform.childCount; x++)
		{
			Transform temp  = transform.GetChild(x);
			if (status)
			{
				temp.gameObject.AddComponent<MeshCollider>();
			}
			else
			{
				MeshCollider target = temp.gameObject.GetComponent<MeshCollider>();
				Destroy(target);
			}
		}
	}
}
