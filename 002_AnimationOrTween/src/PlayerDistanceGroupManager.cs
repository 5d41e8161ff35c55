/*
 * Keeps this object's children active only while the player is within minDistance. It checks once
 * per second and finds the player by the Player tag when none is assigned or the old one was
 * destroyed. The children start disabled.
 */
using UnityEngine;

public class PlayerDistanceGroupManager : MonoBehaviour 
{
    public GameObject player;
    public float playerDistance;

    Transform tPlayer;
    Transform t;

    public float minDistance = 5000.0f;
    public bool enable = false;
	// Use this for initialization
	void Start () 
    {
        t = transform;
        if (player)
            tPlayer = player.transform;

        InvokeRepeating("SlowUpdate", 1f, 1f);
        enable_children(false);
	}
    void SlowUpdate()
    {
        // A destroyed player compares equal to null, so a respawned player is found again.
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            if (player)
                tPlayer = player.transform;
        }

        if (tPlayer)
        {
            playerDistance = Vector3.Distance(tPlayer.position, t.position);

            // The enable flag makes each change happen once per crossing. For example, with
            // minDistance 5000, a distance of 4800 enables the children and 5200 disables them.
            if (playerDistance <= minDistance && !enable)
            {
                enable_children(true);
            }
            else if (playerDistance > minDistance && enable)
            {
                enable_children(false);
            }
        }
    }

    void enable_children(bool status)
    {
        enable = status;

        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);

            // This acts only on direct children; deeper objects follow their parent's active
            // state.
            child.gameObject.SetActive(status);
        }
    }

}
