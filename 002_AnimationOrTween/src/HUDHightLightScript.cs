/*
 * Marks nearby objects on the screen with an icon and a distance or health label. A repeating
 * query collects colliders within radarRadius of the main camera, and each GUI pass filters them
 * by tag, projects those in front of the camera to clamped screen points and draws the mark. The
 * camera transform used by the query is only set in OnGUI, so the two steps depend on each other.
 */
using UnityEngine;

public class HUDHightLightScript : MonoBehaviour
{
	public LayerMask layerMask;

    public float radarRadius = 100000;
    public float minRadius;
    public Color markColor = Color.blue;
    public string distanceUnit = "nm";
    public float distanceConvertionFactor = 0.000539957f;
    public float updateTime = 2.0f;
    public Collider[] cacheTargetColliders;
    public Texture2D texture;

    private Transform t;
    private GUIStyle guiStyle;
    private Camera cam;

    public string objectTag;
	
	public bool HUD_active = true;
	
	void Start()
	{
        Font myFont = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
        guiStyle = new GUIStyle();
        guiStyle.font = myFont;
        guiStyle.fontSize = 16;

        // A random first delay of up to 10 seconds spreads out the queries of several instances;
        // later ones repeat every updateTime.
        InvokeRepeating("SlowUpdate", Random.Range(0f, 10f), updateTime);
	}

    void SlowUpdate()
    {

        // t is only assigned in OnGUI, so no query runs before the first GUI pass.
        if (t)
        {
            cacheTargetColliders = Physics.OverlapSphere(t.position, radarRadius, layerMask.value);
        }
    }
	
	void DisableHUDs(){
		HUD_active = false;
	}
	
	void EnableHUDs(){
		HUD_active = true;
	}


	void OnGUI () {

        // Refreshed on every GUI call, so a change of main camera is picked up at once.
        cam = Camera.main;
        t = cam.transform;

		if(AudioListener.pause){
			return;
		}
		
		if(!HUD_active){
            return;
        }

        if (!GlobalGameSession.displayHUD)
        {
			return;
        }
        //not pretty, but it works!
        foreach (Collider c in cacheTargetColliders)
        {

            if (c != null)
            {
                GameObject g = c.gameObject;
                // Aim-spot tags are never marked, nor objects whose parent is tagged Player.
                if (g != null && g.tag!="aimSpotUSA" && g.tag!="aimSpotNVA")
                {
                    if (g.transform.parent != null && g.transform.parent.tag == "Player")
                    {
                        continue;
                    }
                    // An empty filter marks only Untagged objects, ShowAll marks every object, and
                    // any other value marks exact tag matches.
                    if (objectTag == null || objectTag == string.Empty || objectTag == "ShowAll")
                    {
                        if (g.tag == "Untagged" || objectTag == "ShowAll")
                        {
                            highlightTarget(g);
                        }
                    }
                    else if (g.tag == objectTag)
                    {
                        highlightTarget(g);
                    }

                }
            }


        }
    }

    private void highlightTarget(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        if (cam == null)
        {
            return;
        }

        Vector3 transformTargetPos = go.transform.position - cam.transform.position;
        // A positive dot product means the object lies in front of the camera; objects behind are
        // skipped because their screen projection would be mirrored.
        float d = Vector3.Dot(cam.transform.forward, transformTargetPos);

        Vector3 point = cam.WorldToScreenPoint(go.transform.position);
        float x = point.x;
        // GUI coordinates run top-down, so the screen y is flipped.
        float y = Screen.height - point.y;

        if (d > 0.0f)
        {
            // Clamping keeps a 25-pixel margin and pins objects ahead but off screen to the edge:
            // on a 1920-wide screen, x 2000 becomes 1895.
            if (x > Screen.width - 25)
            {
                x = Screen.width - 25;
            }
            if (x < 25)
            {
                x = 25;
            }

            if (y < 25)
            {
                y = 25;
            }

            if (y > Screen.height - 25)
            {
                y = Screen.height - 25;
            }
            DrawHighlight(x, y, go);
        }
    }

    void DrawHighlight(float tx, float ty, GameObject go)
    {
        float dist = Mathf.Round(Vector3.Distance(t.position, go.transform.position));

        // Objects closer than minRadius get no mark at all.
        if (dist < minRadius)
        {
            return;
        }

        SimDamagablePart simDP = go.GetComponent<SimDamagablePart>();

        if (texture)
        {
            // The 32-pixel icon sits with its bottom centre on the point.
            GUI.DrawTexture(new Rect(tx - 16, ty - 32, 32, 32), texture);
        }

        // A zero factor shows the icon without any text.
        if (distanceConvertionFactor == 0)
        {
            return;
        }

        guiStyle.normal.textColor = markColor;
        string distanceFormat = "{0:0.00}" + distanceUnit;
        string healthFormat = "{0:0}%";

        OwnerInfo oi = null;
        string playerName = string.Empty;

        // In a connected network session, an object with owner info is labelled with the owner's
        // name, and its value is put in brackets.
        if (PhotonNetwork.connected)
        {
            oi = go.GetComponent<OwnerInfo>();
            if (oi)
            {
                playerName = oi.ownerName;
                distanceFormat = " (" + distanceFormat + ")";
                healthFormat = " (" + healthFormat + ")";
            }
        }

        // Under 2000 units a damageable object shows its health; otherwise the converted distance
        // is shown, so 18520 × 0.000539957 prints 10.00nm.
        if (dist < 2000 && simDP != null)
        {
            GUI.Label(new Rect(tx, ty + 10, 100, 100), playerName + string.Format(healthFormat, simDP.health_percent), guiStyle);
        }
        else
        {
            GUI.Label(new Rect(tx, ty + 10, 100, 100), playerName + string.Format(distanceFormat, dist * distanceConvertionFactor), guiStyle);
        }
    }
}
