// Stand-in for the in-app store (billing) plug-in: takes the project's store messages and completes no purchase.
using UnityEngine;

// Put it on the GameObject (or a child of it) whose script broadcasts the store messages, e.g.
// AircraftSelectManager or Mig21UpgradeManager; answers go back up by SendMessageUpwards.
public class StoreStandIn : MonoBehaviour
{
	// No store is reached, so no product data (and no price) comes back; the price text keeps what it shows.
	void RequestProductData(string productId)
	{
	}

	// The purchase is never paid, so it never completes.
	void PurchaseProduct(string productId)
	{
	}

	// Nothing was bought, so nothing is restored.
	void RestorePurchase()
	{
	}

	// FOR TESTS ONLY: a test calls this to play the store approving a paid purchase of productId.
	// Nothing in the stand-in or the game calls it.
	public void CompletePurchaseForTest(string productId)
	{
		SendMessageUpwards("PurchaseCompleted", productId, SendMessageOptions.DontRequireReceiver);
	}

	// FOR TESTS ONLY: a test calls this to play the store answering product data with its price.
	public void AnswerPriceForTest(string price)
	{
		SendMessageUpwards("UpdatePrice", price, SendMessageOptions.DontRequireReceiver);
	}
}
