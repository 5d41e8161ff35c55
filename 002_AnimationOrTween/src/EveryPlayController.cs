/*
 * Drives Everyplay video recording and the face-camera overlay from on-screen buttons. Start loads
 * the saved recorder settings and hooks the face-cam permission callback. PhotonNetworkJoinedRoom
 * later shows the buttons the device supports and, if the saved settings ask for it, starts the
 * face cam and the recorder automatically. The button and tap handlers toggle recording, pausing
 * and the face-cam session, and keep the labels, the pause/resume tap target and the face-cam
 * button's visibility in step. OnDestroy unsubscribes and stops anything still running.
 */
using UnityEngine;
using System.Collections;

public class EveryPlayController : MonoBehaviour {
	
	public GameObject btnStartStopRecordVideo;
	public GameObject btnFaceCamOnOff;
	
	public GameObject tapPauseResumeRecorder;
	
	public Material material_Pause;
	public Material material_Resume;
	
	public UILabel lblFaceCamOnOff;
	public UILabel lblStartStopRecordVideo;
	
	public PausePanelScript pausePanel;
	
	
	// Use this for initialization
	void Start () {
				
		GlobalEveryplay.LoadSettings();
		
		if(Everyplay.IsSupported() == true && Everyplay.IsRecordingSupported() == true)
		{
			// Subscribed only when recording is supported; OnDestroy removes the handler
			// unconditionally, and removing a handler that was never added leaves the event
			// unchanged.
			Everyplay.FaceCamRecordingPermission += CheckForRecordingPermission;
		}
		
		// The component starts in the not-recording state, with the pause/resume tap target
		// hidden.
		tapPauseResumeRecorder.SetActive(false);
		lblFaceCamOnOff.text = "face cam \noff";
		lblStartStopRecordVideo.text = "start\nrecord\nvideo";
	}
	
	public void OnDestroy () {
		Everyplay.FaceCamRecordingPermission -= CheckForRecordingPermission;
		if(Everyplay.IsRecording() == true)
		{
			Everyplay.StopRecording();
		}
		
		if(Everyplay.FaceCamIsSessionRunning() == true)
		{
			Everyplay.FaceCamStopSession();
		}
	}
	
	IEnumerator PhotonNetworkJoinedRoom () {
		
		// Buttons appear 3 s after the coroutine starts, and the face-cam button appears only
		// where face-cam video recording is supported.
		yield return new WaitForSeconds(3.0f);
		
		if(Everyplay.IsSupported() == true && Everyplay.IsRecordingSupported() == true)
		{
			Debug.Log("Everyplay supported");
			
			btnStartStopRecordVideo.SetActive(true);
			if(Everyplay.FaceCamIsVideoRecordingSupported() == true)	btnFaceCamOnOff.SetActive(true);
			else														btnFaceCamOnOff.SetActive(false);
		}
		else
		{
			Debug.Log("Everyplay NOT supported");
			
			btnStartStopRecordVideo.SetActive(false);
			btnFaceCamOnOff.SetActive(false);
		}
		
		yield return new WaitForSeconds(2.0f);
		
		// Auto-start needs the saved flag to be exactly 1, and support is checked again 2 s after
		// the buttons appear.
		if(GlobalEveryplay.isAutoStartRecorder == 1 && (Everyplay.IsSupported() == true && Everyplay.IsRecordingSupported() == true))
		{
			if(Everyplay.FaceCamIsVideoRecordingSupported() == true && GlobalEveryplay.isAutoStartFacecam == 1)
			{
				Debug.Log ("Everyplay Auto start facecam");
				
				// This asks for face-cam permission through the same path as the button, and the 5
				// s wait runs before recording starts.
				btnFaceCamOnOff_Click ();
				
				yield return new WaitForSeconds(5.0f);
			}
			
			Debug.Log ("Everyplay Auto start recorder");
			
			// While recording, the face-cam button is hidden and the pause/resume tap target is
			// shown, matching the manual start path in btnStartStopRecordVideo_Click.
			btnFaceCamOnOff.SetActive(false);
			
			tapPauseResumeRecorder.SetActive(true);
			lblStartStopRecordVideo.text = "stop\nrecord\nvideo";
			
			StartRecorder ();
		}
	}
	
	/// <summary>
	/// Runs when the permission request is answered, and a refusal leaves the face cam off. The
	/// preview sits top-right with a 2-unit border; on tablets its side width and Y position are
	/// doubled, 96 and 48 against 48 and 24.
	/// </summary>
	void CheckForRecordingPermission (bool granted)
	{
		if (granted == true) {
			Everyplay.FaceCamStartSession ();
			Everyplay.FaceCamSetPreviewOrigin (Everyplay.FaceCamPreviewOrigin.TopRight);
			Everyplay.FaceCamSetPreviewScaleRetina (true);
			Everyplay.FaceCamSetPreviewBorderWidth (2);
			if (Everyplay.GetUserInterfaceIdiom () == (int) Everyplay.UserInterfaceIdiom.Tablet) {
				Everyplay.FaceCamSetPreviewSideWidth (96);
				Everyplay.FaceCamSetPreviewPositionX (2);
				Everyplay.FaceCamSetPreviewPositionY (48);
			} else {
				Everyplay.FaceCamSetPreviewSideWidth (48);
				Everyplay.FaceCamSetPreviewPositionX (2);
				Everyplay.FaceCamSetPreviewPositionY (24);
			}
		}
	}
	
	
	
	/// <summary>
	/// Only taps whose source is tapPauseResumeRecorder are handled. The tap target's material
	/// shows the other action: after resuming it shows the pause material, and after pausing it
	/// shows the resume material.
	/// </summary>
	public void TouchTap (string source)
	{	
		if(source == "tapPauseResumeRecorder")
		{
			if(Everyplay.IsPaused()) 
			{
				Everyplay.ResumeRecording();
				
				tapPauseResumeRecorder.renderer.material = material_Pause;
			}
			else
			{
				Everyplay.PauseRecording();
				
				tapPauseResumeRecorder.renderer.material = material_Resume;
			}
		}
	}
	
	
	/// <summary>
	/// Toggles recording. Starting first resumes the game through the pause panel's btnResume
	/// message and delays StartRecording by 2 s through Invoke. Stopping restores the start label
	/// and brings back the face-cam button.
	/// </summary>
	public void btnStartStopRecordVideo_Click ()
	{
		if(Everyplay.IsRecording() == true)
		{
			Everyplay.StopRecording();
			
			lblStartStopRecordVideo.text = "start\nrecord\nvideo";
			
			tapPauseResumeRecorder.SetActive(false);
			btnFaceCamOnOff.SetActive(true);
		}
		else
		{
			tapPauseResumeRecorder.SetActive(true);
			lblStartStopRecordVideo.text = "stop\nrecord\nvideo";
			
			pausePanel.BroadcastMessage("btnResume");
			
			Invoke ("StartRecorder", 2.0f);
			
			btnFaceCamOnOff.SetActive(false);
		}
	}
	
	void StartRecorder ()
	{
		Everyplay.StartRecording();
	}
	
	
	/// <summary>
	/// Stopping a running session takes effect at once, but turning the face cam on only requests
	/// permission; the session itself starts in CheckForRecordingPermission, and only if permission
	/// is granted.
	/// </summary>
	public void btnFaceCamOnOff_Click ()
	{
		if(Everyplay.FaceCamIsSessionRunning() == true)
		{
			Everyplay.FaceCamStopSession();
			lblFaceCamOnOff.text = "face cam \non";
		}
		else
		{
			Everyplay.FaceCamRequestRecordingPermission();
			lblFaceCamOnOff.text = "face cam \noff";
		}
	}
}
