/*
 * Drives the main camera between preset views of the jobsite. Named presets come from the
 * ViewPosition objects found in Init. The camera is placed along a preset's forward axis at a
 * distance derived from the jobsite bounds and tweened there with iTween, switching projection
 * when a "2D" request disagrees with the current one. Angle and height steps choose the nearest
 * entry in fixed tables from the camera's current local rotation and tween to it. Every tween ends
 * in OnCameraTweenComplete, which clears the moving flag, calls the camera logic's Init and runs
 * any pending callback. Init must run before the rest, because it fills the switchers, camera
 * logic, view target and presets.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary> Controls the view angles and positions of the camera.
/// </summary>
public class ViewManager : IXTELIXSingleton<ViewManager> {
    /// <summary>
    /// Yaw presets in degrees, stepping down by 45 from 315; index 6 holds 45, the index Init
    /// starts on.
    /// </summary>
    private static readonly System.Collections.Generic.List<float> ANGLES = new() { 315, 270, 225, 180, 135, 90, 45, 0 };

    /// <summary>
    /// Number of height presets; GetHeightRotation gives indices 0, 1 and 2 pitches of 0, 45 and 90
    /// degrees.
    /// </summary>
    private const int HEIGHT_COUNT = 3;
    /// <summary>
    /// The fixed tween names let DoCameraTween stop a running move or rotation before it starts a
    /// new one.
    /// </summary>
    private const string MOVE_TWEEN_NAME = "moveTweenCamera";
    private const string ROTATE_TWEEN_NAME = "rotateTweenCamera";

    /// <summary>
    /// Single camera component should be more than enough
    /// </summary>
    public Camera startCamera;
    public Camera overlayCamera;
    public GameObject mSelection;
    private PerspectiveSwitcher[] mSwitchers;
    private ViewPosition[] mPositions;

    [HideInInspector]
    public TdlpCamera mLiftPlanCamera;
    private TdlpCamera mCamLogic;
    private Transform mViewTarget;
    /// <summary>
    /// target of the camera to look at a point in each View
    /// </summary>
    public Transform mViewNewTarget;
    public Transform mViewgroundtarget;

    /// <summary>
    /// Set by the callback overload of SetCameraAtViewPosition, then run once and cleared when the
    /// rotate tween completes.
    /// </summary>
    private System.Action mCameraTweenEndCallback;

    /// <summary>
    /// Index into ANGLES of the current yaw preset; -1 until Init or ChangeView sets it.
    /// </summary>
    private int mCurrentCamIndex = -1;
    /// <summary>
    /// Index of the last height preset chosen by ChangeView; stays -1 until one is chosen.
    /// </summary>
    private int mCurrentHeightIndex = -1;

    private GameObject mOldObject;
    private GameObject mCurrentObject;
    private GameObject mCurrentTargetObject;
    /// <summary>
    /// Set by ChangeView so the tween-complete handler re-centres the orbit target even while an
    /// object is targeted.
    /// </summary>
    private bool mChangingView = false;
    public GameObject rotateCam;
    public GameObject mainCam;

    public bool CamMoving { get { return mCamMoving; } }
    /// <summary>
    /// Set only when DoCameraTween starts a move tween and cleared when the rotate tween completes;
    /// the angle and height steppers ignore input while it is set.
    /// </summary>
    private bool mCamMoving;
    /// <summary>
    /// default crane cab view
    /// </summary>
    public GameObject CabView;

    private GameObject CabCameraPoint;
    public bool IsGround;
    //2DGroundView
    public GameObject groundView;
    public bool IsUp;
    public bool IsDown;

    public bool IsCabView;

    /// <summary>
    /// Gathers the perspective switchers and camera logic from startCamera, the child named Target
    /// and the objects tagged CabView, GroundTarget and MainCamera. It caches the ViewPosition
    /// objects present at this moment, so presets added later are not found.
    /// </summary>
    public void Init() {
        mSwitchers = startCamera.GetComponentsInChildren<PerspectiveSwitcher>();

        mCamLogic = startCamera.GetComponent<TdlpCamera>();
        mViewTarget = this.gameObject.GetChildByName("Target").transform;
        // A missing CabView or GroundTarget object leaves null here, and the line after it then
        // throws.
        CabView = GameObject.FindGameObjectWithTag("CabView");
        mViewNewTarget = CabView.transform;
        groundView = GameObject.FindGameObjectWithTag("GroundTarget");
        mViewgroundtarget = groundView.transform;
        mainCam = GameObject.FindGameObjectWithTag("MainCamera");
        mCurrentCamIndex = 6;
        startCamera.gameObject.SetActive(true);
        mLiftPlanCamera = startCamera.GetComponent<TdlpCamera>();
        mPositions = GameObject.FindObjectsOfType<ViewPosition>();
        // Reset returns this object, which MoveToSelected sizes to a selection, to its default
        // box.
        Reset();
    }



    /// <summary>
    /// Selects a new object to focus on. selection and camera target are seperated.
    /// Selection moves the bounding box shown, camera target might differ from what
    /// was selected.
    /// </summary>
    public void SelectionChanged(GameObject newTarget, bool overwrite = false) {
        // Ignored while the camera logic is locked. Passing the same target again refocuses only
        // when overwrite is true. The camera is looked up by the name MainCamera and not taken
        // from startCamera.
        if (!mCamLogic.locked && ((mCurrentTargetObject != newTarget) || overwrite)) {
            mCurrentTargetObject = newTarget;
            GameObject mainCamera = GameObject.Find("MainCamera");
            mainCamera.GetComponent<TdlpCamera>().BlockCameraMovement(false);
            mainCamera.GetComponent<TdlpCamera>().FocusOnObject(newTarget);
        }
    }

    /// <summary>
    ///     Switches to the next index in the Angle list
    /// </summary>
    public void NextAngle() {
        if (mCamMoving) {
            return;
        }
        // Direction 1 moves to a higher ANGLES index and so to a lower yaw.
        ChangeView(GetClosestAngleInDirection(1, true), true);
    }
    /// <summary>
    ///     Switches to the next index in the Height list
    /// </summary>
    public void NextHeight() {
        if (mCamMoving) {
            return;
        }
        // From ground view, IsUp and IsDown record which way the last height step went; ChangeView
        // reads them to lower the pitch at height index 0.
        if (IsGround == true) {
            IsUp = true;
            IsDown = false;
            ChangeView(GetClosestAngleInDirection(1, false), false);
        }
        else {
            ChangeView(GetClosestAngleInDirection(1, false), false);
        }
    }
    /// <summary>
    ///     Switches to the previous index in the Height list
    /// </summary>
    public void PreviousHeight() {
        if (mCamMoving) {
            return;
        }
        if (IsGround == true) {
            IsUp = false;
            IsDown = true;
            ChangeView(GetClosestAngleInDirection(-1, false), false);
        }
        else {
            ChangeView(GetClosestAngleInDirection(-1, false), false);
        }
    }

    /// <summary>
    /// Uses the stored rotation of the camera to predict the actual rotation.
    /// This is a method used to "sanitize" the actual rotation.
    /// </summary>
    private Quaternion ComputeAngleRotation(Quaternion aBaseRotation) {
        Vector3 eulerAngles = aBaseRotation.eulerAngles;
        // Keeps the given yaw and roll but takes the pitch from the camera's current local
        // rotation.
        eulerAngles.x = mCamLogic.transform.localRotation.eulerAngles.x;
        return Quaternion.Euler(eulerAngles);
    }

    public void SetCameraAtViewPosition(string aPositionName) {
        mCamLogic.enabled = true;
        // A name containing "2D" asks for an orthographic view and loses its first three
        // characters. The 2D marker must therefore sit at the start as a three-character prefix
        // for the rest to match a preset name.
        bool is2DView = aPositionName.Contains("2D");
        if (is2DView == true) {
            aPositionName = aPositionName.Remove(0, 3);

        }
        Reset();

        if (!mCamLogic.enabled)
            mCamLogic.enabled = true;
        rotateCam = GameObject.FindGameObjectWithTag("RotateCam");
        // A running spin is stopped and its pivot's rotation zeroed before another view is set;
        // the Spin branch turns the spin back on afterwards.
        if (rotateCam.GetComponent<RotateCamAround>().enabled) {
            rotateCam.GetComponent<RotateCamAround>().enabled = false;
            rotateCam.transform.rotation = Quaternion.Euler(0, 0, 0);
        }

        if (aPositionName == "Spin") {
            IsGround = false;
            IsCabView = false;
            ViewPosition position;
            position = Array.Find(mPositions, (ViewPosition pos) => pos.associatedViewName == "Spin");

            float distance = GetRequiredDistance();
            // The camera sits the given distance behind the view target along the preset's forward
            // axis. For example, a preset facing +Z, a distance of 50 and a target at the origin
            // put the camera at (0, 0, -50).
            Vector3 translation = mViewTarget.position - (position.transform.rotation * Vector3.forward * distance);
            // Projection switches only when the request and the first switcher differ: a 2D
            // request on a perspective camera or a 3D request on an orthographic one. The first
            // switcher's state decides for all of them, and all of them toggle together.
            if ((is2DView && (!mSwitchers[0].IsOrtho)) || !is2DView && mSwitchers[0].IsOrtho) {
                Array.ForEach(mSwitchers, (PerspectiveSwitcher switcher) => switcher.StartSwitch());
            }
            DoCameraTween(translation, position.transform.rotation.eulerAngles, distance, true);

            rotateCam.GetComponent<RotateCamAround>().enabled = true;
            mCamLogic.enabled = true;
            return;
        }
        else if (aPositionName == "Cab") {

            IsGround = false;
            // SetCabViewpoint acts only while IsCabView is true, so the flag must be set first;
            // the cab view places the camera at once, with no tween.
            IsCabView = true;
            SetCabViewpoint();
            if ((is2DView && (!mSwitchers[0].IsOrtho)) || !is2DView && mSwitchers[0].IsOrtho) {
                Array.ForEach(mSwitchers, (PerspectiveSwitcher switcher) => switcher.StartSwitch());
            }
            mCamLogic.enabled = true;
            return;
        }

        else if (aPositionName == "Ground") {
            IsGround = true;
            IsCabView = false;
            IsUp = false;
            IsDown = false;
            ViewPosition groundView;
            groundView = Array.Find(mPositions, (ViewPosition pos) => pos.associatedViewName == aPositionName);

            float distance = GetRequiredDistance();
            Vector3 translation = mViewTarget.position - (groundView.transform.rotation * Vector3.forward * distance);
            if ((is2DView && (!mSwitchers[0].IsOrtho)) || !is2DView && mSwitchers[0].IsOrtho) {
                Array.ForEach(mSwitchers, (PerspectiveSwitcher switcher) => switcher.StartSwitch());
            }
            // Ground view keeps the horizontal offset but fixes the camera height at 2 units.
            translation = new Vector3(translation.x, 2, translation.z);
            DoCameraTween(translation, groundView.transform.rotation.eulerAngles, distance, true);
            mCamLogic.enabled = true;
        }
        else if(aPositionName== "Origin") {
            // Origin leaves the view flags, the projection and the spin as they are and only
            // resets the orbit target.
            mLiftPlanCamera.ResetTargetToOrigin();
        }
        else {
            IsGround = false;
            IsCabView = false;
            ViewPosition position;
            // Any other name must match a ViewPosition's associatedViewName exactly.
            position = Array.Find(mPositions, (ViewPosition pos) => pos.associatedViewName == aPositionName);

            float distance = GetRequiredDistance();
            Vector3 translation = mViewTarget.position - (position.transform.rotation * Vector3.forward * distance);
            if ((is2DView && (!mSwitchers[0].IsOrtho)) || !is2DView && mSwitchers[0].IsOrtho) {
                Array.ForEach(mSwitchers, (PerspectiveSwitcher switcher) => switcher.StartSwitch());
            }
            DoCameraTween(translation, position.transform.rotation.eulerAngles, distance, true);

            mCamLogic.enabled = true;
            return;
        }
    }



    /// <summary>
    /// Reads the stored cab pose from the PlayerPrefs key CabCoordinates as six comma-separated
    /// invariant-culture numbers. The first three are a position, converted with ToMeters, and the
    /// last three are Euler angles. A missing key reads as an empty string and takes the default
    /// branch.
    /// </summary>
    public void SetCabViewpoint() {
        if (IsCabView) {
            IsGround = false;
            bool is2DView = false;
            string Cab_Text = PlayerPrefs.GetString("CabCoordinates");
            if (Cab_Text.Length == 0) {
                // No cab viewpoint stored yet: the default crane cab view.
                startCamera.transform.SetPositionAndRotation(CabView.transform.position, CabView.transform.rotation);
                return;
            }
            string[] split = Cab_Text.Split(',');
            // Example: "100,20,50,10,90,0" gives position (100, 20, 50) before ToMeters and
            // rotation (10, 90, 0).
            Vector3 lVec3 = new Vector3(Convert.ToSingle(split[0], CultureInfo.InvariantCulture), Convert.ToSingle(split[1], CultureInfo.InvariantCulture),
            Convert.ToSingle(split[2], CultureInfo.InvariantCulture));
            Vector3 loc = new Vector3(Convert.ToSingle(split[3], CultureInfo.InvariantCulture), Convert.ToSingle(split[4], CultureInfo.InvariantCulture), Convert.ToSingle(split[5], CultureInfo.InvariantCulture));
            lVec3 = lVec3.ToMeters();
            startCamera.transform.position = new Vector3(lVec3.x, lVec3.y, (lVec3.z));
            startCamera.transform.rotation = Quaternion.Euler(loc.x, loc.y + 0, loc.z);
            // is2DView is fixed to false, so this only switches an orthographic camera back to
            // perspective. The default-pose branch above returns before it.
            if ((is2DView && (!mSwitchers[0].IsOrtho)) || !is2DView && mSwitchers[0].IsOrtho) {
                Array.ForEach(mSwitchers, (PerspectiveSwitcher switcher) => switcher.StartSwitch());
            }
            mCamLogic.enabled = true;
        }
    }


    /// <summary>
    /// Like the single-argument overload, but takes a callback that runs when the rotate tween
    /// finishes, or at once for the cab view. It has no Spin or Origin branch, does not reset the
    /// spin pivot or the selection box, and clears IsCabView only for 2D names.
    /// </summary>
    public void SetCameraAtViewPosition(string aPositionName, System.Action aCallback) {
        bool is2DView = aPositionName.Contains("2D");
        if (is2DView == true) {
            aPositionName = aPositionName.Remove(0, 3);
            IsCabView = false;
        }
        ViewPosition position;
        position = Array.Find(mPositions, (ViewPosition pos) => pos.associatedViewName == aPositionName);
        float distance = GetRequiredDistance();
        if (aPositionName == "Ground") {
            IsGround = true;
            Vector3 translation = mViewTarget.position - (position.transform.rotation * Vector3.forward * distance);
            translation = new Vector3(translation.x, 2, translation.z);
            if ((is2DView && (!mSwitchers[0].IsOrtho)) || !is2DView && mSwitchers[0].IsOrtho) {
                Array.ForEach(mSwitchers, (PerspectiveSwitcher switcher) => switcher.StartSwitch());
            }
            // Stored before the tween starts, so OnCameraTweenComplete finds it.
            mCameraTweenEndCallback = aCallback;
            DoCameraTween(translation, position.transform.rotation.eulerAngles, distance, true);
            mCamLogic.enabled = true;
            return;
        }
        else if (aPositionName == "Cab") {
            IsGround = false;
            if (!IsCabView) {
                IsCabView = true;
            }
            SetCabViewpoint();
            // The cab view is placed at once, with no tween to call back at its end.
            if (aCallback != null) {
                aCallback();
            }
            return;
        }
        // Every name other than Ground and Cab takes the generic preset tween.
        IsGround = false;
        Vector3 translation2 = mViewTarget.position - (position.transform.rotation * Vector3.forward * distance);

        if ((is2DView && (!mSwitchers[0].IsOrtho)) || !is2DView && mSwitchers[0].IsOrtho) {
            Array.ForEach(mSwitchers, (PerspectiveSwitcher switcher) => switcher.StartSwitch());
        }
        mCameraTweenEndCallback = aCallback;
        DoCameraTween(translation2, position.transform.rotation.eulerAngles, distance, true);
        mCamLogic.enabled = true;

    }
    /// <summary>
    ///     Decrements the angle of the view
    /// </summary>
    public void PreviousAngle() {
        if (mCamMoving)
            return;
        ChangeView(GetClosestAngleInDirection(-1, true), true);
    }
  
    /// <summary>
    ///     Returns the Index of the closest Angle in the given direction starting at the current Angle
    /// </summary>
    private int GetClosestAngleInDirection(int aDirection, bool aIsAngle) {
        // Finds the preset nearest the camera's current local yaw or pitch. If the camera is
        // already within about one degree of that preset, or past it in aDirection, it returns the
        // next index in aDirection. Otherwise it returns the preset itself, so a camera between
        // presets first snaps to the nearest one.
        float closestValue = float.PositiveInfinity;
        int closestIndex = 0;
        Vector3 euler = mCamLogic.transform.localRotation.eulerAngles;
        float currentAngle = aIsAngle ? euler.y : euler.x;

        for (int i = 0; i < (aIsAngle ? ANGLES.Count : HEIGHT_COUNT); i++) {
            float temp = (aIsAngle ? ANGLES[i] : GetHeightRotation(i)).Modulo(360);
            // Heights count only presets on the requested side of the current pitch. Angles count
            // all eight, because their direction is applied afterwards through the index.
            if (((temp <= currentAngle && aDirection == -1) || (temp >= currentAngle && aDirection == 1) || aIsAngle)) {
                float diff = temp - currentAngle;
                if (Mathf.Abs(diff) < Mathf.Abs(closestValue)) {
                    closestIndex = i;
                    closestValue = diff;
                }
            }
        }
        // ANGLES run downwards and the heights upwards, so an angle's index steps against its value.
        float step = aIsAngle ? -closestValue : closestValue;
        // Example: yaw 60 with direction 1 picks 45 (diff -15, step 15) and returns index 6 to
        // snap there; at yaw 45 the step is 0, so index 7, yaw 0, comes back. Pitch 30 upwards
        // picks 45 with step 15 and returns index 1. Stepping up from a pitch above 90 finds no
        // candidate and returns index 0.
        if ((step >= -1 && aDirection < 0) || (step <= 1 && aDirection > 0)) {
            return closestIndex + aDirection;
        }
        return closestIndex;
    }

    /// <summary>
    ///     Changes the view to the given index
    /// </summary>
    /// <param name="aNewIndex">The new index to switch to</param>
    private void ChangeView(int aNewIndex, bool aIsAngle) {
        mChangingView = true;
        Quaternion rotation;
        if (aIsAngle) {
            // Angle indices are reduced with Modulo by the table size. Height indices are clamped
            // to 0 through 2 in the other branch.
            aNewIndex = aNewIndex.Modulo(ANGLES.Count);
            mCurrentCamIndex = aNewIndex;
            // An angle step keeps the current pitch and changes only the yaw; a height step keeps
            // the yaw and sets the pitch.
            rotation = Quaternion.Euler(mCamLogic.transform.localRotation.eulerAngles.x, ANGLES[mCurrentCamIndex], 0);
        }
        else {
            aNewIndex = Mathf.Clamp(aNewIndex, 0, HEIGHT_COUNT - 1);
            mCurrentHeightIndex = aNewIndex;
            rotation = Quaternion.Euler(GetHeightRotation(mCurrentHeightIndex), mCamLogic.transform.localRotation.eulerAngles.y, 0);
        }
        // Steps keep the camera's current distance, while presets use GetRequiredDistance.
        Vector3 translation = mViewTarget.position - (rotation * Vector3.forward * mLiftPlanCamera.CurrentDistance);
        // At ground level, turning keeps the camera at height 2. Stepping down to height index 0
        // tilts to a fixed -14.41 degree pitch instead of 0.
        if (IsGround && aIsAngle) {
            translation = new Vector3(translation.x, 2, translation.z);
        }
        else if (IsGround && aIsAngle == false && !IsUp && !IsUp && mCurrentHeightIndex == 0 && IsDown == true) {
            rotation = Quaternion.Euler(-14.41f, mCamLogic.transform.localRotation.eulerAngles.y, 0);
            translation = new Vector3(translation.x, 2, translation.z);
        }
        // Passing false for aZoomChange makes DoCameraTween move the camera rather than focus on
        // the selection.
        DoCameraTween(translation, rotation.eulerAngles, mLiftPlanCamera.CurrentDistance, false);
    }

    /// <summary>
    /// Executes the actual tween of the camera
    /// </summary>
    private void DoCameraTween(Vector3 aPosition, Vector3 aRotation, float aDistance, bool aZoomChange) {
        // When the tweens are called repeatedly, it tends to always produce error angles
        // This leads to the camera being off at different angles. To avoid this, just stop
        // the existing camera tweens each time a tween is called.
        iTween.StopByName(startCamera.gameObject, MOVE_TWEEN_NAME);
        iTween.StopByName(startCamera.gameObject, ROTATE_TWEEN_NAME);
        // While the camera is unlocked, the selection follows the current target; while it is
        // locked, the previous mSelection is kept.
        if (!mLiftPlanCamera.locked) {
            mSelection = mCurrentTargetObject;
        }
        // The camera focuses on the selection only for preset changes outside EditJobsite mode.
        // Otherwise it moves to aPosition over half a second and the ortho size is tweened to
        // aDistance. Only this branch sets mCamMoving.
        if (mSelection == null || !aZoomChange || GlobalSettings.currentUserMode == EUserModes.EditJobsite) {
            iTween.MoveTo(startCamera.gameObject, iTween.Hash(
                "name", MOVE_TWEEN_NAME,
                "time", 0.5f,
                "position", aPosition
            ));
            mCamLogic.TweenOrthoSize(aDistance);
            mCamMoving = true;
        }
        else {
            MoveToSelected(mSelection);
        }
        // The rotate tween runs on every path, and its completion calls OnCameraTweenComplete on
        // this object.
        iTween.RotateTo(startCamera.gameObject, iTween.Hash(
            "name", ROTATE_TWEEN_NAME,
            "time", 0.5f,
            "rotation", aRotation,
            "islocal", true,
            "oncomplete", "OnCameraTweenComplete",
            "oncompletetarget", gameObject
        ));
    }

    /// <summary>
    /// Pitch in degrees for height indices 0, 1 and 2; any other index yields 0.
    /// </summary>
    private float GetHeightRotation(int aHeight) {
        float height = 0;
        switch (aHeight) {
            //Looking from the top
            case 0:
                return 0;
            //Looking from an angle
            case 1:
                return 45;
            //Looking from an angle from the front
            case 2:
                return 90;
            default:
                return height;
        }
    }

    /// <summary>
    /// Computes the distance the camera needs to be away from the center
    /// of the crane in order to see all crane parts with the current settings
    /// </summary>
    /// <returns>Required distance</returns>
    private float GetRequiredDistance() {
        Bounds b = Jobsite.Instance.gameObject.ComputeBounds();
        // Example: if the largest bounds dimension is 40, the distance is 40 x 2.5 = 100. A result
        // that is not positive falls back to 73.
        float distance = b.size.HighestValue() * 2.5f;
        return distance > 0 ? distance : 73;
    }

    /// <summary>
    /// With no target, or after an angle or height step, the orbit target goes back to the view
    /// target's position before mCamLogic.Init is called. The callback is cleared after it runs, so
    /// it fires once.
    /// </summary>
    private void OnCameraTweenComplete() {
        mCamMoving = false;
        if (mCurrentTargetObject == null || mChangingView) {
            mCamLogic.target.position = mViewTarget.position;
        }
        mCamLogic.Init();
        mChangingView = false;

        if (mCameraTweenEndCallback != null) {
            mCameraTweenEndCallback();
            mCameraTweenEndCallback = null;
        }
    }

    /// <summary>
    /// Moves and scales this object to the selection's bounds, using a per-object offset, then asks
    /// the camera to focus on it. A null selection gives an empty box at the origin.
    /// </summary>
    public void MoveToSelected(GameObject aSelected) {
        Bounds bounds;
        if (aSelected != null) {
            bounds = aSelected.ComputeBounds(aSelected.GetBoundsOffsetForObject());
        }
        else {
            bounds = new Bounds();
        }
        transform.position = bounds.center;
        transform.localScale = new Vector3(bounds.size.x, bounds.size.y, bounds.size.z);

        TdlpCamera lTdlpCam = startCamera.GetComponent<TdlpCamera>();
        if (lTdlpCam != null) {
            lTdlpCam.FocusOnObject(aSelected);
        }
    }

    public Camera currentCamera {
        get {
            return startCamera;
        }
        set {
            startCamera = value;
        }
    }

    private bool IsNotCrane(GameObject aObj) {
        return aObj.GetComponent<CraneLogic>() == null;
    }

    private bool IsNotCranePart(GameObject aObj) {
        return aObj.GetComponent<CranePartLogic>() == null;
    }

    private bool IsNotTextObject(GameObject aObj) {
        return aObj.GetComponent<TextObjectLogic>() == null;
    }

    /// <summary>
    /// Modifies camera clear flags to deal with obscured objects
    /// </summary>
    public void ChangeDimensionCamera(EDimensionModes aMode) {
        // Nothing keeps the depth buffer, so overlay objects can be hidden behind scene geometry.
        // Depth clears it, so they draw on top.
        if (aMode == EDimensionModes.Obscurable) {
            overlayCamera.clearFlags = CameraClearFlags.Nothing;
        }
        else {
            overlayCamera.clearFlags = CameraClearFlags.Depth;
        }
    }

    /// <summary>
    /// Default box: centred at height 4, ten units on each side.
    /// </summary>
    public void Reset() {
        transform.position = new Vector3(0, 4, 0);
        transform.localScale = new Vector3(10, 10, 10);
    }
}
/// <summary>
/// A view point holder and it'd respective expected view location.It holds associated View Name
/// liftplan window.
/// </summary>
public class ViewPosition : MonoBehaviour {
    /// <summary>
    /// Compared exactly with the names passed to SetCameraAtViewPosition once any 2D prefix is
    /// removed.
    /// </summary>
    public string associatedViewName;
}
