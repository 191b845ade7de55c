/*
 * Every LateUpdate, pins this object a fixed pixel distance from the left or right edge of the
 * camera's view, keeping its screen height and depth.
 */
using UnityEngine;

public class CameraSnapper : MonoBehaviour
{
	public Camera uiCamera;
	public int pixelOffset = 100;
	public bool snapFromLeft = false;
	private Transform mTrans;

	// Start is called before the first frame update
	void Start()
	{
		mTrans = transform;
	}

	// Update is called once per frame
	void LateUpdate()
	{
		SnapToCamera();
	}

	void SnapToCamera()
	{
		Vector3 screenPoint;
		screenPoint = uiCamera.WorldToScreenPoint(mTrans.position);
		if (snapFromLeft)
		{
			screenPoint.x = pixelOffset;
		}
		else
		{
			screenPoint.x = uiCamera.pixelWidth - pixelOffset;
		}

		// Reusing the z from WorldToScreenPoint keeps the object's distance from the camera
		// unchanged.
		mTrans.position = uiCamera.ScreenToWorldPoint(screenPoint);
	}


}
