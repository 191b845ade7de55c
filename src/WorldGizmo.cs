using UnityEngine;

/// <summary>
/// A handler class for a world gizmo. A world gizmo is a 3D overlay that gives axis-contestxt to the entire
/// project. In this case, shows where the front, top and bottom of the crane is.
/// The form of the gizmo in this project is: an icon, as a cylinder, with three text labels around its
/// circumfrence to represent the cardinal directions.
/// This monobehavior is currently used to ensure the text labels within the gizmo always face the camera and
/// are as legible as possible.
/// </summary>
public class WorldGizmo : MonoBehaviour {
	public Transform [] texts;
	public Transform uiCamera;
	Transform mCamera;
	Transform mTrans;

	ViewManager mViewMan;
	void Start() {
		mTrans = transform;
		mViewMan = ViewManager.Instance;
	}

	void Update() {
		mTrans.localRotation = Quaternion.Inverse(mViewMan.currentCamera.transform.rotation);
	}

	void LateUpdate () {
		foreach(Transform t in texts) {
			Vector3 lPos = t.position;
			lPos.z = uiCamera.position.z;
			Vector3 lDir = t.position - lPos;
			t.LookAt(t.position + lDir, t.up);
			Vector3 lRot = t.rotation.eulerAngles;
			lRot.z = 0;
			t.rotation = Quaternion.Euler(lRot);
		}
	}
}
