// Stand-in for Photon PUN's hidden handler object: each frame it delivers the callbacks that the
// in-process cloud (PhotonNetwork) has queued, as PUN's handler does with the server's answers.
using UnityEngine;

public class PhotonHandler : MonoBehaviour
{
	void Update()
	{
		PhotonNetwork.DispatchCallbacks();
	}
}
