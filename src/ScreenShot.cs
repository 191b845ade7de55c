/*
 * Captures a region of the frame at a resolution scaled from the fixed width and height, and posts
 * it as a PNG. SaveSelectedArea scales the requested rectangle, flips its y origin and starts a
 * short delay. The delay sets a flag that LateUpdate consumes once by calling CreatePNG. CreatePNG
 * renders every flagged camera in depth order into one render texture, reads back the rectangle,
 * shows it on a tester object and starts the upload, which raises OnSnapshotTaken only after a
 * successful post.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ScreenShot : MonoBehaviour
{
	public int  width = 3840;
	public int  height = 2160;

	private static ScreenShot mInstance;

	public Texture2D mScreenShot;
	public GameObject mTester;
	public GameObject mTesterTwo;
	public bool RedirectToPrintPreview;
	private Vector2 mSnapshotPosition;
	private Vector2 mSnapshotSize;
	private int mAntiAliase = 1;
	private bool mGrabShot;
	private string mSSPostURL;
	private bool mHighRes;

	public static ScreenShot Instance
	{
		get
		{
			return mInstance;
		}
	}

	public event System.Action OnSnapshotTaken;

	private void Awake()
	{
		mInstance = this;
	}

	private void Start()
	{
		mGrabShot = false;
	}

	/// <summary>
	/// Sets the capture size to width by height directly, with no scaling, in high resolution so the
	/// render texture is that size, and posts to the given URL.
	/// </summary>
	public void TakeSnapshot(string aPostURL)
	{
		mSSPostURL = aPostURL;
		mHighRes = true;
		mGrabShot = true;
		mSnapshotPosition = new Vector2(0, 0);
		mSnapshotSize = new Vector2(width,height);
	}

	public void SaveSelectedArea(Vector2 aSnapshotPos, Vector2 aSnapshotSize, string aPostURL, bool aIsHighRes, int aAliase)
	{
		if (Application.platform == RuntimePlatform.OSXPlayer)
		{
			aAliase = 1;
		}

		mSSPostURL = aPostURL;
		// mHighRes must be assigned before the two ComputeVectorScale calls below, because both
		// read it.
		mHighRes = aIsHighRes;
		mSnapshotPosition = ComputeVectorScale(aSnapshotPos);
		mSnapshotSize = ComputeVectorScale(aSnapshotSize);
		mAntiAliase = aAliase;
		float scaleFactor = (mHighRes ? (float)height : (float)(height / 2)) / ((float)Screen.height);
		// Flips y to a bottom-left origin: with Screen.height 1080 and high-res (scale 2), a
		// rectangle at y 0 with height 2160 gives 2160 - 0 - 2160 = 0.
		mSnapshotPosition.y = Screen.height * scaleFactor - mSnapshotPosition.y - mSnapshotSize.y;
		StartCoroutine(DoSnapshot());
	}

	IEnumerator DoSnapshot()
	{
		yield return new WaitForSeconds(0.1f);
		mGrabShot = true;
	}

	private void LateUpdate()
	{
		if (mGrabShot)
		{
			CreatePNG(mSnapshotPosition, mSnapshotSize);
			mGrabShot = false;
		}
	}

	private Vector2 ComputeVectorScale(Vector2 aOriginal)
	{
		Vector2 scaled;
		scaled.x = 0;
		scaled.y = 0;
		// Uses integer division, so height 2160 gives 1080 in low-res. With Screen.height 1080 the
		// factor is 2 in high-res and 1 otherwise.
		float scaleFactor = (mHighRes ? height : height/2) / ((float)Screen.height);
		scaled.x = Mathf.RoundToInt(scaleFactor * aOriginal.x);
		scaled.y = Mathf.RoundToInt(scaleFactor * aOriginal.y);
		return scaled;
	}

	private void CreatePNG(Vector2 aStartPosition, Vector2 aSize)
    {
		List<Camera> cameras = new List<Camera>(Camera.allCameras);
		// In ascending depth order, higher-depth cameras render last and draw over earlier ones in
		// the shared texture.
		cameras.Sort((Camera x, Camera y) => x.depth.CompareTo(y.depth));
		float scaleFactor = (mHighRes ? height : height / 2) / ((float)Screen.height);
		RenderTexture rt = new RenderTexture(Mathf.RoundToInt(Screen.width *scaleFactor), Mathf.RoundToInt(Screen.height * scaleFactor), 24);
		rt.antiAliasing = mAntiAliase;
		RenderTexture.active = rt;
		foreach (var cam in cameras)
		{
			ScreenShotCamera screenShotCamera = cam.GetComponent<ScreenShotCamera>();
			if (screenShotCamera != null && screenShotCamera.useForScreenshot)
			{
				// targetTexture is reset to null afterwards so the camera draws to the screen
				// again.
				cam.targetTexture = rt;
				cam.Render();
				cam.targetTexture = null;
			}

		}
		Destroy(mScreenShot);
		mScreenShot = new Texture2D((int)aSize.x, (int)aSize.y, TextureFormat.RGB24, false);
		// ReadPixels copies from RenderTexture.active, so rt must stay active until this read and
		// Apply are done.
		mScreenShot.ReadPixels(new Rect(aStartPosition.x, aStartPosition.y, aSize.x, aSize.y), 0, 0);
		mScreenShot.Apply();
		RenderTexture.active = null;
		Destroy(rt);
		mTester.GetComponent<Renderer>().sharedMaterial.mainTexture = mScreenShot;
		StartCoroutine(ShowPngWindow());
	}

	IEnumerator ShowPngWindowOld()
	{
		byte[] img = mScreenShot.EncodeToPNG();
		WWWForm form = new WWWForm();
		form.AddField("imageCapture", System.Convert.ToBase64String(img));
		WWW call = new WWW(mSSPostURL, form);

		if (RedirectToPrintPreview)
		{
			WebCallsUtil.ExternalCall("unityBeginImageUpload");
		}

		yield return call;
		Debug.Log(call.error);
		if (OnSnapshotTaken != null)
		{
			OnSnapshotTaken();
		}

		if (RedirectToPrintPreview)
		{
			WebCallsUtil.ExternalCall("unityImageUploaded");
		}

	}

	IEnumerator ShowPngWindow()
	{
		string url = mSSPostURL;

		byte[] img = mScreenShot.EncodeToPNG();
		WWWForm form = new WWWForm();
		form.AddField("imageCapture", System.Convert.ToBase64String(img));
		// With an empty URL nothing is posted and OnSnapshotTaken is not raised.
		if (!string.IsNullOrEmpty(url))
		{
			using (UnityWebRequest www = UnityWebRequest.Post(url, form))
			{
				if (RedirectToPrintPreview)
				{
					WebCallsUtil.ExternalCall("unityBeginImageUpload");
				}

				yield return www.SendWebRequest();
				if (www.isNetworkError || www.isHttpError)
				{
					Debug.Log(www.error);
				}
				else
				{
					Debug.Log("Web Post: Print Sent");
					if (OnSnapshotTaken != null)
					{
						OnSnapshotTaken();
					}

					if (RedirectToPrintPreview)
					{
						WebCallsUtil.ExternalCall("unityImageUploaded");
					}
				}
			}
		}

		
    }
}
