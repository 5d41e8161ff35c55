// Stand-in for the Everyplay video-sharing service: a device without the service; the API keeps its state and nothing is recorded.
using System;
using System.Collections.Generic;

public static class Everyplay
{
	public enum FaceCamPreviewOrigin { TopLeft, TopRight, BottomLeft, BottomRight }
	public enum UserInterfaceIdiom { Phone, Tablet }

	// Raised by the service when its recorder becomes (un)ready; with no service it never is.
	public static event Action<bool> ReadyForRecording;
	// Raised with the user's answer after FaceCamRequestRecordingPermission.
	public static event Action<bool> FaceCamRecordingPermission;

	static bool recording;
	static bool paused;
	static bool faceCamSession;
	static bool lowMemoryDevice;
	static Dictionary<string, object> metadata = new Dictionary<string, object>();

	// The device has neither the service nor a face camera, so the game hides its recording
	// buttons and the main menu opens the replays in the browser.
	public static bool IsSupported() { return false; }
	public static bool IsRecordingSupported() { return false; }
	public static bool FaceCamIsVideoRecordingSupported() { return false; }
	public static int GetUserInterfaceIdiom() { return (int)UserInterfaceIdiom.Phone; }

	// The recorder's state is kept as the service would keep it, though no frame is captured.
	public static void StartRecording() { recording = true; paused = false; }
	public static void StopRecording() { recording = false; paused = false; }
	public static void PauseRecording() { if (recording) paused = true; }
	public static void ResumeRecording() { paused = false; }
	public static bool IsRecording() { return recording; }
	public static bool IsPaused() { return paused; }

	// No camera: the permission is refused.
	public static void FaceCamRequestRecordingPermission()
	{
		if (FaceCamRecordingPermission != null)
			FaceCamRecordingPermission(false);
	}
	public static void FaceCamStartSession() { faceCamSession = true; }
	public static void FaceCamStopSession() { faceCamSession = false; }
	public static bool FaceCamIsSessionRunning() { return faceCamSession; }

	// The preview is never drawn, so its placement is not kept.
	public static void FaceCamSetPreviewOrigin(FaceCamPreviewOrigin origin) { }
	public static void FaceCamSetPreviewScaleRetina(bool autoScale) { }
	public static void FaceCamSetPreviewBorderWidth(int width) { }
	public static void FaceCamSetPreviewSideWidth(int width) { }
	public static void FaceCamSetPreviewPositionX(int x) { }
	public static void FaceCamSetPreviewPositionY(int y) { }

	// The service's own screens: nothing to show.
	public static void ShowWithPath(string path) { }
	public static void PlayLastRecording() { }
	public static void ShowSharingModal() { }

	public static void SetMetadata(string key, object value) { metadata[key] = value; }
	public static void SetLowMemoryDevice(bool state) { lowMemoryDevice = state; }
}
