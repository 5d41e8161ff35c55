/*
 * Burns fuel once a second, from engine thrust or rotor lift, taking it from drop tanks before the
 * internal tank and writing the fuel weight into the aircraft rigidbody. Drop tanks register
 * through a handshake: SlowStart sends DropTankIden to each rack, and every SimFuelDropTank there
 * answers with DropTankReply. Capacities are divided by GlobalDifficulty.fuelConsumptionScale
 * while the mass calculation multiplies it back, so a larger scale empties the tanks sooner while
 * full-tank mass stays the same.
 */
using UnityEngine;
using System;
using System.Collections;

public class SimFuelConsumption : MonoBehaviour {
	
	public bool isAI;
	public bool isUnlimitedFuel;
	public float emptyWeight = 9500;
	public float maxIntFuel = 4500;
	public SimJetThrust simJetThrust;
	public SimHeliRotor simHeliRotor;
	public Rigidbody aircraftRigid;
	public GameObject[] dropTankRacks;
	public float TSFC = 214.2f;
	public float TSFC_wet = 214.2f;
	public float fuelDensity = .81f; //kg/L
	public System.Collections.ArrayList dropTanksList = new ArrayList();
	public SimTurbineEngine simTurbineEngine;
	public float currentIntFuel;
	public float currentExtFuel;
	public float totalFuel;
	public float fuelPercent;
	public float flowRate_L_per_second;
	public float flowRate_kg_per_hour;
	public float flowRate_idle_kg_per_hour;
	
	public bool isAlwaysShowFuelPercent = true;

	TextMesh txtFuelPercent;
	void 	SetAIAircraft () {
		isAI = true;
	}
	
	void Awake(){
		maxIntFuel = maxIntFuel/GlobalDifficulty.fuelConsumptionScale;
	}
	void Start () {	
	
		GameObject txtFuel = GameObject.Find("txtFuel");
		if(txtFuel != null && isAI == false) {
			txtFuel.SetActive (true);
			txtFuelPercent = txtFuel.GetComponent<TextMesh>();
				
			if(GlobalNetwork.isUnlimitedFuel || GlobalNetwork.isNoFuelDisplay){
				if(txtFuelPercent) {
					txtFuelPercent.renderer.enabled = false;
				}
			} else {
				if (txtFuelPercent) {
					txtFuelPercent.renderer.enabled = true;
				}
			}
		
			// This check runs after the hide branch, so it shows the text again even when fuel is
			// unlimited or its display is turned off.
			if(isAlwaysShowFuelPercent) 
				if(txtFuelPercent) {
					txtFuelPercent.renderer.enabled = true;
				}
		}
		

		// we start full
		currentIntFuel = maxIntFuel;
		
		InvokeRepeating ("SlowUpdate", 1, 1);
		
		
		Invoke ("SlowStart", 5);
		
		// Mass is read here, before the first SlowUpdate one second later replaces it with this
		// base plus fuel weight; reading it later would count the fuel twice.
		emptyWeight = aircraftRigid.mass;
		
	
	}
	
	void SlowStart(){
		foreach(GameObject go in dropTankRacks){
			go.BroadcastMessage("DropTankIden",this.gameObject,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	IEnumerator ReLoad () {
		dropTanksList.Clear();
		yield return new WaitForSeconds (3);
		SlowStart ();
	}
	
	void ReFuel () {
		currentIntFuel = maxIntFuel;
	}
	
	void DropTankReply (SimFuelDropTank dropTank) {
		if(dropTanksList.Contains(dropTank) == false){
			dropTanksList.Add(dropTank);
		}
		
		// Any positive value marks external fuel as present, and the next SlowUpdate replaces it
		// with the summed tank contents.
		currentExtFuel = 1;
	}
	void SlowUpdate () {
		if(GlobalNetwork.isUnlimitedFuel == true || isUnlimitedFuel == true || isAI == true) {
			return;
		}
		
		if(txtFuelPercent){
			txtFuelPercent.text = "FUEL "+ string.Format("{0:0.0}", fuelPercent)+"%";
		}
		
		aircraftRigid.mass = emptyWeight + currentIntFuel*fuelDensity*GlobalDifficulty.fuelConsumptionScale;
			
		if(simJetThrust) {	
			if(simTurbineEngine.afterBurner) {
			// Thrust divided by 1000, times TSFC, gives kg per hour: a thrust of 50000 gives 50 ×
			// 214.2 = 10710 kg/h, about 3.67 L/s at 0.81 kg/L.
			flowRate_kg_per_hour = ((simJetThrust.engineThrust/1000) * TSFC_wet); 
			} else {
				flowRate_kg_per_hour = ((simJetThrust.engineThrust/1000) * TSFC); 
			}
		}
		
		if(simHeliRotor) {
			flowRate_kg_per_hour = (simHeliRotor.liftForce * TSFC)/2; 
		}
		
		// Below the idle rate, the flow is raised to idle while the engine runs and set to zero
		// when it is off.
		if(flowRate_kg_per_hour < flowRate_idle_kg_per_hour) {
			if(simTurbineEngine.engineON == true) {
				flowRate_kg_per_hour = flowRate_idle_kg_per_hour;
			} else {
				flowRate_kg_per_hour = 0;
			}
		}
		
		flowRate_L_per_second = (flowRate_kg_per_hour/fuelDensity)/3600;
		int dropTanksCount = 0;
		foreach(SimFuelDropTank dropTank in dropTanksList){
			if(dropTank) dropTanksCount++;
		}
		// Drop tanks are drained first. A destroyed tank component tests false, so it is left out
		// of both the count and the sum.
		if(currentExtFuel > 0){
			currentExtFuel = 0;
			for(int i=0 ; i < dropTanksList.Count; i++){
				SimFuelDropTank dropTank = (SimFuelDropTank) dropTanksList[i];
				if(dropTank){
					// Flow is split evenly among the tanks still fitted.
					dropTank.currentFuel_L = dropTank.currentFuel_L - flowRate_L_per_second/dropTanksCount;
					currentExtFuel = currentExtFuel + dropTank.currentFuel_L;
				}
			}
		}else{
			if (currentIntFuel >0) {
				currentIntFuel = currentIntFuel - flowRate_L_per_second;
			} else {
				simTurbineEngine.BroadcastMessage("EngineOff");
			}
		}
		totalFuel = currentIntFuel + currentExtFuel;
		// The percentage is taken against internal capacity, so drop tanks can push it past 100:
		// 2250 internal plus 634 in a tank gives 128.2%.
		fuelPercent = totalFuel/maxIntFuel *100;
	
	}
}
