using System.Collections.Generic;
using UnityEngine;

public class AbstractObjectLogic : MonoBehaviour {
    /// <summary>
    /// A reusable lock, this way every object won't have to re-add the same ten lines all the time.
    /// </summary>
    protected List<string> mLockedLines;
    protected AbstractParameter mParam;
    /// <summary>
    /// Used to correct gizmo rotation to fit the child object
    /// </summary>
    protected Vector3 mGizmoRotationOffset;
    protected bool mIsSelectable;
    protected bool mHasImageAttached;

    [HideInInspector]
    public bool wasEdited = false;

    public bool mSelected;
    public Quaternion DefaultRotation {
        get {
            return mDefaultRotation;
        }
    }
    /// <summary>
    /// This rotation is the one the object will be if it is assigned to lifts
    /// </summary>
    public Quaternion GoodRotation {
        get {
            return mGoodRotation;
        }
    }
    /// <summary>
    /// ALWAYS use this bounds variable, to keep things smooth.
    /// THIS BOUNDS VARIABLE IS NOT RESIZED TO FIT ROTATION.
    /// </summary>
    protected Bounds mObjectBounds;
    protected Quaternion mGoodRotation;
    protected Quaternion mDefaultRotation = Quaternion.identity;
    protected Quaternion mAdjustedRotation;

    public Bounds ObjectBounds {
        get {
            return mObjectBounds;
        }
    }

    protected virtual void Start() {
        Init();
        mIsSelectable = true;
    }

    /// <summary>
    ///     Registers the object with the jobsite.
    /// </summary>
    protected virtual void ApplySettings() {
        Jobsite.Instance.RegisterObject(this);
    }

    protected virtual void OnEnable() {
        Jobsite.Instance.RegisterObject(this);
    }

    protected virtual void OnDisable() {
    }

    public virtual void ObjectDestroyed() {
        Jobsite.Instance.UnregisterObject(this);
    }

    protected void Init() {
        if (mLockedLines == null) {
            mLockedLines = new List<string>();
        }
    }

    public AbstractParameter Parameters {
        get {
            return mParam;
        }
    }

    public Vector3 GizmoRotationOffset {
        get {
            return mGizmoRotationOffset;
        }
    }
    public bool Selectable {
        get {
            return mIsSelectable;
        }
    }

    public bool HasImageAttached {
        get {
            return mHasImageAttached;
        }
    }

    private bool IsComplex(GameObject aObject) {
        return aObject != null && (aObject.GetComponent<ComplexObjectLogic>() != null || aObject.GetComponent<CraneLogic>() != null || aObject.GetComponent<CranePartLogic>() != null);
    }

    protected bool IsPartOfCrane(GameObject aObject) {
        return aObject.GetComponent<CraneLogic>() != null || aObject.GetComponent<CranePartLogic>() != null ||
            aObject.GetComponentInParent<CraneLogic>() != null || aObject.GetComponentInParent<CranePartLogic>() != null;
    }

    public virtual void MakeClone() {
    }

    /// <summary>
    ///     Called by any object with an attached image, will update shader based on new texture.
    /// </summary>
    protected void UpdateImageShader() {
        if ((GetComponent<Renderer>().material.mainTexture as Texture2D).TextureHasAlpha()) {
            GetComponent<Renderer>().material.shader = Shader.Find("TDLP/LitAlpha");
        }
        else {
            GetComponent<Renderer>().material.shader = SettingsManager.Instance.diffuse;
        }
    }

    /// <summary>
    /// Recomputes the objects local bounds
    /// </summary>
    public virtual void RecomputeBounds() {
        mGoodRotation = this.gameObject.transform.rotation;
        this.gameObject.transform.rotation = new Quaternion(0, 0, 0, 1);
        mObjectBounds = this.gameObject.ComputeBounds();
        this.gameObject.transform.rotation = mGoodRotation;
    }

    /// <summary>
    /// Computes the middle between both channels.
    /// </summary>
    /// <param name="aStart">First vector</param>
    /// <param name="aEnd">Second vector</param>
    /// <returns>Vector of (aEnd - aStart) / 2</returns>
    protected Vector3 ComputeMiddleOfVectors(Vector3 aStart, Vector3 aEnd) {
        Vector3 middle = (aEnd - aStart) / 2;
        return aStart + middle;
    }

    /// <summary>
    /// Creates the rotation required to make the object go in a straight line along
    /// either the length or width axises. Calculates the rotation in 90° intervals (45° slices).
    /// </summary>
    /// <returns></returns>
    protected virtual float GetRotation(float aAngle) {
        aAngle = aAngle < 0 ? 360 + aAngle : aAngle;

        int intervals = Mathf.FloorToInt(aAngle / 90f);
        float mod = aAngle % 90;
        //Depending on the interval type, will update required values
        mod = mod <= 45 ? 0 : 90;

        return intervals * 90 + mod;
    }
}
