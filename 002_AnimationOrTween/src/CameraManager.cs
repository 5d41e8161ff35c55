/*
 * Chooses which camera rig is live and sets the shadow distance for the current quality level to
 * match. ActiveCamera applies the shadow entry for the view index, resets zoom and pan, disables
 * every rig plus the cinematic one, then enables the chosen rig. TouchTap handles named taps:
 * tapView steps through the views and tapZoomPan resets zoom and pan on the player, the camera
 * pivots and every rig.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {
	/// <summary>
	/// Indexed by view number in ActiveShadow, so each array needs an entry for every index passed
	/// to it.
	/// </summary>
	public int[]				shadowDistance_fast;
	public int[]				shadowDistance_simple;
	public int[]				shadowDistance_good;
	public int[]				shadowDistance_beautiful;
	public int[]				shadowDistance_fantastic;

	public CameraController[]	cameraControllers;
	public CameraController		cineviewController;
	
	public int					index;
	
	GameObject					player;



	// Use this for initialization
	void Start () {
		player		=	GameObject.FindGameObjectWithTag("Player");
		Resources.UnloadUnusedAssets();


		ActiveCamera(index);
		
		GameObject tapView		=	GameObject.Find ("tapView");
	}
	
	void TouchTap(string source){
		player		=	GameObject.FindGameObjectWithTag("Player");
	

		GameObject 	camPivot1,camPivot2,camPivot3;
		camPivot1=camPivot2=camPivot3 = null;
		camPivot1			=	GameObject.FindGameObjectWithTag("CamPivot1");
		camPivot2			=	GameObject.FindGameObjectWithTag("CamPivot2");
		camPivot3			=	GameObject.FindGameObjectWithTag("CamPivot3");

		switch(source){
		case "tapView":
			index++;
			if(GlobalNetwork.isNoOutsideView){
				if(index >= cameraControllers.Length){
					index	=	0;
				}
				// With outside views barred, index 0 is rig 0 and every other index goes to the
				// cinematic camera in mode index.
				if(index==0){
					ActiveCamera(0);
				}else{
					ActiveShadow(2);
					DisableAllCamera();
					cineviewController.BroadcastMessage("EnableCamera");
					cineviewController.SendMessageUpwards("ExecuteMode",index);
				}			
			}else{
				// ActiveCamera(2) sets index to 2, so taps cycle through rig 0, rig 2 and
				// cinematic mode 2. The -1 reset then brings the next tap back to rig 0.
				if(index==0){
					ActiveCamera(index);
				}else if(index==1){
					ActiveCamera(2);				
				}else if(index==3){
					ActiveShadow(2);
					DisableAllCamera();
					cineviewController.BroadcastMessage("EnableCamera");
					cineviewController.SendMessageUpwards("ExecuteMode",2);
					index=-1;				
				}			
			}



			break;
		case "tapZoomPan":
			if(player){
				player.BroadcastMessage("ResetZoomPan",SendMessageOptions.DontRequireReceiver);
			}
			if(camPivot1){
				camPivot1.BroadcastMessage("ResetZoomPan",SendMessageOptions.DontRequireReceiver);
			}
			if(camPivot2){
				camPivot2.BroadcastMessage("ResetZoomPan",SendMessageOptions.DontRequireReceiver);
			}
			if(camPivot3){
				camPivot3.BroadcastMessage("ResetZoomPan",SendMessageOptions.DontRequireReceiver);
			}

			
			ResetViewAllCamera();

			break;
		}
		
		
	}
	
	void ActiveShadow(int i){
		// Quality level 0, or any level above 5, leaves shadowDistance unchanged.
		switch(QualitySettings.GetQualityLevel()){
		case 1:
			QualitySettings.shadowDistance	=	shadowDistance_fast[i];
			break;
		case 2:
			QualitySettings.shadowDistance	=	shadowDistance_simple[i];
			break;
		case 3:
			
			QualitySettings.shadowDistance	=	shadowDistance_good[i];
			break;
		case 4:
			QualitySettings.shadowDistance	=	shadowDistance_beautiful[i];
			break;
		case 5:
			QualitySettings.shadowDistance	=	shadowDistance_fantastic[i];
			break;
		}
	}
	
	public void ActiveCamera(int i){
		ActiveShadow(i);

		if(player){
			player.BroadcastMessage("ResetZoomPan",SendMessageOptions.DontRequireReceiver);
		}		
		ResetViewAllCamera();
		DisableAllCamera();
		cameraControllers[i].BroadcastMessage("EnableCamera");
		index			=	i;
	}

	
	public void DisableAllCamera(){
		foreach(CameraController c in cameraControllers){
			c.BroadcastMessage("DisableCamera");
		}	
		cineviewController.BroadcastMessage("DisableCamera");
	}
	
	public void MuteAllCamera(bool setting){
		AudioListener.pause	=	setting;
	}
	
	public void ResetViewAllCamera(){
		foreach(CameraController c in cameraControllers){
			c.BroadcastMessage("ResetZoom",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void ShakeCameraInOneSecond(float val){
		foreach(CameraController c in cameraControllers){
			c.BroadcastMessage("ShakeCameraInOneSecond",val);
		}	
	}
	
}
