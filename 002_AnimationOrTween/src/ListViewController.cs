/*
 * Fills a UIGrid with copies of an item prefab, passing each copy its title and ID by broadcast
 * message, and empties the grid by destroying its children.
 */
using UnityEngine;

public class ListViewController : MonoBehaviour
{
	public UIGrid 		uiGrid;
	public GameObject 	item_prefab;
	
	public void AddItem(string title, int itemID)
	{
		
		GameObject go = (GameObject) Instantiate(item_prefab);
		go.SetActive(true);
		go.transform.parent = uiGrid.gameObject.transform;
		go.transform.position = Vector3.zero;
		go.transform.rotation = Quaternion.identity;
		go.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		
		// DontRequireReceiver lets prefabs without these handlers be added without errors.
		go.BroadcastMessage("SetItemName",title,SendMessageOptions.DontRequireReceiver);
		go.BroadcastMessage("SetItemID",itemID,SendMessageOptions.DontRequireReceiver);
		
		uiGrid.Reposition();
		
	}
	
	public void Clear()
	{
		
		// The count is read once; Destroy takes effect at the end of the frame, so GetChild(i)
		// still finds every child during the loop.
		int	nbChilds = uiGrid.transform.childCount;
		
		for(int i=0;i<nbChilds;i++)
			Destroy(uiGrid.transform.GetChild(i).gameObject);
	}
}
