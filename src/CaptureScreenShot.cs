/*
 * Forwards a window-capture command to the shared ScreenShot instance as a full-screen snapshot,
 * passing the command's post URL, high-resolution flag and anti-aliasing with print-preview
 * redirection off. The handler subscribes before the capture starts and removes itself when
 * OnSnapshotTaken fires, so each request listens once.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;

public class CaptureScreenShot : MonoBehaviour
{
	private static CaptureScreenShot mInstance;
	private RequestWindowCaptureCommand mTreatedCommand;

	public static CaptureScreenShot Instance
	{
		get
		{
			return mInstance;
		}
	}

	private void Awake()
	{
		mInstance = this;
	}

	public void TreatWindowCaptureCommand(RequestWindowCaptureCommand aCommand)
	{
		mTreatedCommand = aCommand;
		DoSnapshot();
    }

	public void DoSnapshot()
	{
		Vector2 snapshotSize = new Vector2(Screen.width, Screen.height);
		ScreenShot.Instance.OnSnapshotTaken += OnSnapshotTaken;
		ScreenShot.Instance.RedirectToPrintPreview = false;
		ScreenShot.Instance.SaveSelectedArea(Vector2.zero, snapshotSize, mTreatedCommand.ImageParams.PostUrl, mTreatedCommand.ImageParams.IsHighRes, mTreatedCommand.ImageParams.AntiAlias);
	}

	private void OnSnapshotTaken()
	{
		ScreenShot.Instance.OnSnapshotTaken -= OnSnapshotTaken;
	}

}
