/*
 * Shows three recording settings from GlobalEveryplay as toggles on Start and writes them back as
 * 1 or 0 in OnDestroy, then saves them. The buttons open Everyplay views or return to the intro
 * scene.
 */
using UnityEngine;

public class ViewReplaySceneController : MonoBehaviour
{
	public GameObject pnlLoading;
	public UIToggle chkDontRecordHUD;
	public UIToggle chkAutoStartRecorder;
	public UIToggle chkAutoStartFaceCam;

	// Use this for initialization
	void Start ()
	{
		// Loads the settings first so the fields read below are current.
		GlobalEveryplay.LoadSettings ();

		if (GlobalEveryplay.isDontRecordHUD == 1)
			chkDontRecordHUD.value = true;
		else
			chkDontRecordHUD.value = false;

		if (GlobalEveryplay.isAutoStartRecorder == 1)
			chkAutoStartRecorder.value = true;
		else
			chkAutoStartRecorder.value = false;

		if (GlobalEveryplay.isAutoStartFacecam == 1)
			chkAutoStartFaceCam.value = true;
		else
			chkAutoStartFaceCam.value = false;
	}

	/// <summary>
	/// Toggle changes are saved only when this object is destroyed, for example when btnBack loads
	/// another scene.
	/// </summary>
	void OnDestroy ()
	{
		if (chkDontRecordHUD.value)
			GlobalEveryplay.isDontRecordHUD = 1;
		else
			GlobalEveryplay.isDontRecordHUD = 0;

		if (chkAutoStartRecorder.value)
			GlobalEveryplay.isAutoStartRecorder = 1;
		else
			GlobalEveryplay.isAutoStartRecorder = 0;

		if (chkAutoStartFaceCam.value)
			GlobalEveryplay.isAutoStartFacecam = 1;
		else
			GlobalEveryplay.isAutoStartFacecam = 0;

		GlobalEveryplay.SaveSettings ();
	}

	public void btnOpenEveryplay ()
	{
		Everyplay.ShowWithPath("/feed/game");
	}

	public void btnEditVideo()
	{
		Everyplay.PlayLastRecording ();
	}

	public void btnShareVideo()
	{
		Everyplay.ShowSharingModal ();
	}

	public void btnBack()
	{
		// Shows the loading panel before the scene load starts.
		pnlLoading.SetActive (true);

        PlayerPrefs.SetInt(Utils.keySkipSplash, 1);
        Application.LoadLevel("intro");
	}
}
