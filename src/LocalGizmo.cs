/*
 * Keeps one gizmo object on whatever transform is assigned as its target, copying the target's
 * position and rotation each frame and adding the target's AbstractObjectLogic gizmo offset when
 * it has one. Assigning a target hides the gizmo and rescales it from the target's bounds. The
 * gizmo is also hidden on wake, and nothing here shows it again.
 */
using UnityEngine;

public class LocalGizmo : MonoBehaviour {
    private static LocalGizmo mInstance;
    public static LocalGizmo Instance { get { return mInstance; } }

    private Transform mTarget;
    private AbstractObjectLogic mLogic;

    void Awake() {
        mInstance = this;
        this.gameObject.SetActive(false);
    }

    void Update() {
        if (mTarget == null)
            return;

        transform.position = mTarget.position;
        Vector3 lAngle = mTarget.rotation.eulerAngles;
        if (mLogic != null) {
            lAngle += mLogic.GizmoRotationOffset;
        }
        transform.rotation = Quaternion.Euler(lAngle);
    }

    public Transform target {
        get {
            return mTarget;
        }
        set {
            mTarget = value;
            gameObject.SetActive(false);
            if (mTarget != null) {
                mLogic = mTarget.GetComponent<AbstractObjectLogic>();
                SetScale();
            }
        }
    }
    private void SetScale() {
        Bounds b = mTarget.gameObject.ComputeBounds();
        // The uniform scale is a tenth of the longest bounds side; for example, bounds of 20 x 5 x
        // 8 give a scale of 2.
        float longestSide = Mathf.Max(b.size.x, b.size.y, b.size.z)/10;
        Vector3 scale = new Vector3(longestSide, longestSide, longestSide);
        transform.localScale = scale;
    }
}
