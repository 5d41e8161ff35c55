/*
 * Shows one damageable part's health percent on the TextMesh tagged uiDisplayHealth, once per
 * second. The text is blanked instead when damage or its indicator is off.
 */
using UnityEngine;

public class SimDamageDisplay:MonoBehaviour {

  public SimDamagablePart damagablePart;
  TextMesh uiDisplayHealth;

  // Use this for initialization
  void Start() {
    uiDisplayHealth=GameObject.FindGameObjectWithTag("uiDisplayHealth").GetComponent<TextMesh>();
    if (GlobalNetwork.isNoDamage || GlobalNetwork.isNoDamageIndicator) {
      uiDisplayHealth.text=string.Empty;
    } else {
      InvokeRepeating("SlowUpdate",0,1);
    }
  }

  void SlowUpdate() {
    uiDisplayHealth.text="Health "+damagablePart.health_percent+"%";
  }

}
