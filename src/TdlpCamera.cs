/*
 * Drives a camera that orbits, pans and zooms around a target transform from mouse and arrow-key
 * input each LateUpdate, easing rotation, distance and orthographic size toward desired values.
 * Init captures the starting distance and rotation and every PerspectiveSwitcher in the scene. The
 * eased ortho size is pushed to all of those switchers, so every view shares one zoom.
 * FocusOnObject tweens the target and the desired distance, and user movement stays blocked until
 * the tween calls OnTweenComplete. Ground and cab views override the computed position and apply
 * one-shot offsets when Zoom records a step of plus or minus 25.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[AddComponentMenu("Camera-Control")]
public class TdlpCamera : MonoBehaviour, IUserModeAffected
{
    public Transform target;

    public Vector3 targetOffset;

    /// <summary>
    /// Recomputed in Init from the actual camera-to-target gap, so the inspector value only matters
    /// until then.
    /// </summary>
    public float distance = 5f;
    public float maxDistance = 500f;
    public float minDistance = 0.1f;

    public float minOrthoSize = 1f;

    public float maxOrthoSize = 75f;

    public float xSpeed = 200f;

    public float ySpeed = 200f;

    /// <summary>
    /// Pitch limits in degrees, applied by ClampAngle while orbiting and also used to map euler
    /// pitch above yMaxLimit into the negative range.
    /// </summary>
    public int yMinLimit = -90;

    public int yMaxLimit = 90;

    public int zoomRate = 100;

    /// <summary>
    /// Lerp factor per second for rotation, distance and ortho size; at 60 fps a value of 10 moves
    /// about a sixth of the remaining gap each frame.
    /// </summary>
    public float zoomDampening = 10f;

    public float panSpeed = 5f;

    public float zoomFactor = 20f;

    public bool locked = false;

    public bool isInputLocked;





    /// <summary>
    /// Target ortho size that DoZooming eases the switchers toward; writing the field directly
    /// takes effect only through that easing, unlike the DesiredOrthoDistance setter.
    /// </summary>
    private float desiredOrthoSize;

    private bool mUpdateOrthoSize = true;

    private PerspectiveSwitcher mSwitcher;

    private List<PerspectiveSwitcher> mAllSwitcher;

    private float xDeg = 0f;

    private float yDeg = 0f;

    private float currentDistance;

    private float desiredDistance;

    private Quaternion currentRotation;

    private Quaternion desiredRotation;

    private Quaternion rotation;

    private Vector3 position;

    /// <summary>
    /// Stays false until OnEnable in an allowed mode, and FocusOnObject clears it for the length of
    /// its tween.
    /// </summary>
    private bool mCanMove = false;

    /// <summary>
    /// Left-button state of the previous frame, used to detect the first frame of an orbit drag.
    /// </summary>
    private bool mLastFrameOrbit;

    private bool mFocusCalled;

    private float mOriginalDampening;

    private GameObject mCurrentObject;


    public float Distance
    {
        get
        {
            return currentDistance;
        }
    }

    public float DesiredDistance
    {
        get
        {
            return desiredDistance;
        }
    }

    public float DesiredOrthoDistance
    {
        set
        {
            desiredOrthoSize = value;

            // Applies the new size to every cached switcher at once, with no easing.
            mAllSwitcher.ForEach((s) => { s.UpdateOrthographicMatrix(desiredOrthoSize); });
        }
        get { return desiredOrthoSize; }
    }
    
    public float CurrentOrthoDistance
    {
        get
        {
            // Fetched lazily because this getter can be read before Init has run.
            if (mSwitcher == null)
                mSwitcher = GetComponent<PerspectiveSwitcher>();

            return mSwitcher.orthographicSize;
        }
    }

    public bool UpdateOrthoSize
    {
        set { mUpdateOrthoSize = value; }
        get { return mUpdateOrthoSize; }

    }

    public float MaxOrthoDistance
    {
        get { return maxOrthoSize; }
    }
    void Start()
    {
        Init();
    }

    public void ResetTargetToOrigin()
    {
        target.position = Vector3.zero;
        target.localEulerAngles = Vector3.zero;


        // Also lifts any block set through BlockCameraMovement.
        isInputLocked = false;
    }

    public void BlockCameraMovement(bool val)
    {
        isInputLocked = val;
    }

    private void OnEnable()
    {
        // Same mode list as ChangeUserMode; in any other mode the component turns itself off
        // before Init runs.
        if (GlobalSettings.currentUserMode == EUserModes.Normal || GlobalSettings.currentUserMode == EUserModes.Edit || GlobalSettings.currentUserMode == EUserModes.Print || GlobalSettings.currentUserMode == EUserModes.ImageScale || GlobalSettings.currentUserMode == EUserModes.EditJobsite || GlobalSettings.currentUserMode == EUserModes.SearchSetup)
        {

        }
        else
        {
            enabled = false;
            return;
        }

        mCanMove = true;

        // OnEnable runs before Start, so on a first enable Init runs twice; both runs read the
        // same transform state.
        Init();
    }



    public void Init()
    {
        if (!target)
        {
            // A fallback target is created at the origin so the distance and pan code always has a
            // transform to work with.
            GameObject go = new GameObject("Cam Target");

            go.transform.position = Vector3.zero;

            target = go.transform;
        }

        mSwitcher = GetComponent<PerspectiveSwitcher>();

        // Switchers are cached once here, so any created later are not resized by DoZooming or
        // DesiredOrthoDistance.
        mAllSwitcher = FindObjectsOfType<PerspectiveSwitcher>().ToList();

        distance = Vector3.Distance(transform.position, target.position);

        currentDistance = distance;

        desiredDistance = distance;

        desiredOrthoSize = mSwitcher.orthographicSize;

        position = transform.position;

        rotation = transform.rotation;

        currentRotation = transform.rotation;

        desiredRotation = transform.rotation;

        // These angles are only a starting value; the first left-button press resynchronises xDeg
        // and yDeg from the actual euler angles.
        xDeg = Vector3.Angle(Vector3.right, transform.right);

        yDeg = Vector3.Angle(Vector3.up, transform.up);
    }


    private void LateUpdate()
    {
        // Skipping here also forgets the left button, so after a lock or a view move the next left
        // press counts as a new drag and re-reads the orbit angles from the camera.
        if (isInputLocked || ViewManager.Instance.CamMoving)
        {
            mLastFrameOrbit = false;
            return;
        }

        UpdatePanning();

        float scroll = Input.GetAxisRaw("Mouse ScrollWheel");

        // The input block is skipped only when the right button is held without the left and the
        // wheel is scrolled in the same frame.
        if (Input.GetMouseButton(0) || !Input.GetMouseButton(1) || scroll == 0f)
        {
            // On the first frame of a drag, orbit state is re-read from the transform so rotation
            // continues from the current view; an euler pitch of 350 with a limit of 90 becomes
            // -10.
            if (!mLastFrameOrbit && Input.GetMouseButton(0))
            {
                rotation = transform.rotation;
                currentRotation = transform.rotation;
                desiredRotation = transform.rotation;

                xDeg = transform.rotation.eulerAngles.y;

                yDeg = transform.rotation.eulerAngles.x > yMaxLimit ? transform.rotation.eulerAngles.x - 360f : transform.rotation.eulerAngles.x;
            }
            if (mCanMove)
            {
                if ((Input.GetMouseButton(0) && Input.GetKey(KeyCode.LeftControl)) || Input.GetMouseButton(1))
                {
                    // Aligning the target with the camera makes the local right translation move
                    // along the camera's right axis; the vertical move uses the camera's up in
                    // world space.
                    target.rotation = transform.rotation;


                    target.Translate(Vector3.right * -Input.GetAxis("Mouse X") * panSpeed);
                    target.Translate(transform.up * -Input.GetAxis("Mouse Y") * panSpeed, Space.World);
                }
                else if (mCanMove && Input.GetMouseButton(0) && Input.GetKey(KeyCode.LeftShift))
                {
                    // Drag zoom scales with the current distance, so the same mouse motion is a
                    // fine step up close and a coarse one far away.
                    desiredDistance -= Input.GetAxis("Mouse Y") * Time.deltaTime * zoomRate * 0.125f * Mathf.Abs(desiredDistance);
                }
                else if (mCanMove && Input.GetMouseButton(0))
                {
                    // With xSpeed 200, one unit of mouse motion turns the camera 4 degrees.
                    xDeg += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
                    yDeg -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;

                    yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);

                    desiredRotation = Quaternion.Euler(yDeg, xDeg, 0f);
                    currentRotation = transform.rotation;
                    rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime * zoomDampening);
                    transform.rotation = rotation;
                }
            }



            DoZooming();
        }

        // The orbit position sits currentDistance behind the target along the camera's forward
        // axis, shifted by targetOffset.
        position = target.position - (transform.forward * currentDistance) + targetOffset;



        //if CamView is ground
        if(ViewManager.Instance.IsGround)
        {
            // Zoom stores 25 or -25; each nudge is applied once and zoomAtValue is reset so it
            // does not repeat on later frames.
            if(zoomAtValue == -25)
            {
                transform.position = transform.position + new Vector3(2, 2, 2);
                zoomAtValue = 0;
            }
            if (zoomAtValue == 25)
            {
                transform.position = transform.position + new Vector3(-2, 2, -2);
                zoomAtValue = 0;
            }
            if (!ViewManager.Instance.IsDown && !ViewManager.Instance.IsUp)
            {
                // In ground view the camera height is pinned to 2 unless the view manager reports
                // an up or down move.
                transform.position = new Vector3(position.x, 2, position.z);
            }


        }
        else if(ViewManager.Instance.IsCabView)
        {
            if (zoomAtValue == -25)
            {
                transform.position = transform.position + new Vector3(5, 0, 5);
                zoomAtValue = 0;
            }
            if (zoomAtValue == 25)
            {
                transform.position = transform.position + new Vector3(-5, 0, -5);
                zoomAtValue = 0;
            }
        }
        else
            transform.position = position;

        // Recorded at the end so the next frame can detect a fresh press.
        mLastFrameOrbit = Input.GetMouseButton(0);
    }

    private void DoZooming()
    {
        if (mCanMove)
        {
            float zoomStep = 0f;
            float axisRaw = Input.GetAxisRaw("Mouse ScrollWheel");
            // Up arrow and wheel-up both zoom in at the same fixed rate, because only the sign of
            // the wheel axis is used.
            if (Input.GetKey(KeyCode.UpArrow) || axisRaw > 0f)
                {
                    zoomStep = 0.1f;
                }
                else if (Input.GetKey(KeyCode.DownArrow) || axisRaw < 0f)
                {
                    zoomStep = -0.1f;
                }

                

                // The step is proportional to the current value: distance 100, deltaTime 0.02 and
                // zoomRate 100 give 0.1 times 0.02 times 100 times 100, which is 20, so distance
                // drops to 80. A positive step shrinks the ortho size the same way.
                desiredOrthoSize -= zoomStep * Time.deltaTime * zoomRate * Mathf.Abs(desiredOrthoSize);
                desiredOrthoSize = Mathf.Clamp(desiredOrthoSize, minOrthoSize, maxOrthoSize);

                desiredDistance -= zoomStep * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
                desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);

                currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
        }
        else if (!mSwitcher.IsOrtho || desiredOrthoSize < maxOrthoSize)
        {
            currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);
            
        }



        // The size is eased from this camera's own switcher and the result is written to every
        // switcher, keeping all views in step.
        float ortho = Mathf.Lerp(mSwitcher.orthographicSize, desiredOrthoSize, Time.deltaTime * zoomDampening);

        mAllSwitcher.ForEach((s) =>
        {
            s.UpdateOrthographicMatrix(ortho);
        });
    }

    public void FocusOnObject(GameObject aObj)
    {
        if (aObj == null)
            return;

        // The lines holder is detached while bounds are computed and then returned to its old
        // parent.
        GameObject lineObj = aObj.GetChildByName("LinesHolder");
        Transform lineObjOldparent = null;

        if (lineObj != null)
        {
            lineObjOldparent = lineObj.transform.parent;
            lineObj.transform.SetParent(null);
        }

        Bounds objBounds;

        if (IsNotCranePart(aObj))
        {
            // Plain objects use full bounds; crane parts pass IsNotCranePart to ComputeBounds as
            // the condition.
            objBounds = aObj.ComputeBounds(aObj.GetBoundsOffsetForObject());
        }
        else
        {
            objBounds = aObj.ComputeBounds(aObj.GetBoundsOffsetForObject(),
            new ExtensionMethods.ComputeConditionDelegate(IsNotCranePart));
        }

        if (lineObj != null)
        {
            lineObj.transform.SetParent(lineObjOldparent);
        }


        // User input stays off until OnTweenComplete runs after the target tween.
        mCanMove = false;


        float focusDistance;
        if (IsNotText(aObj))
        {
            // Because forward is a unit vector, this distance equals 3.1 times the largest bounds
            // extent; an extent of 10 gives 31.
            focusDistance = Vector3.Distance(Vector3.zero, -transform.forward * (objBounds.size.HighestValue() * 3.1f));
        }
        else
        {
            TextObjectLogic lTextObject = aObj.GetComponent<TextObjectLogic>();
            focusDistance = Vector3.Distance(Vector3.zero, -transform.forward * (lTextObject.CharLength * 3.1f));
        }


        if (IsNotText(aObj))
            iTween.MoveTo(target.gameObject, iTween.Hash(
                                                        "position", objBounds.center,
                                                        "time", 1f,
                                                        "easetype", iTween.EaseType.easeOutExpo,
                                                        "oncomplete", "OnTweenComplete",
                                                        "oncompletetarget", this.gameObject));
        else
            iTween.MoveTo(target.gameObject, iTween.Hash(
                                                        "position", aObj.transform.position,
                                                        "time", 1f,
                                                        "easetype", iTween.EaseType.easeOutExpo,
                                                        "oncomplete", "OnTweenComplete",
                                                        "oncompletetarget", this.gameObject));

        // Cranes are framed at half distance, so the example above would become 15.5.
        if (aObj.tag == "Crane")
        {
            focusDistance = focusDistance * 0.5f;
        }


        // iTween reports each interpolated value through OnUpdateDistance, which overwrites
        // desiredDistance; DoZooming then eases currentDistance toward it.
        iTween.ValueTo(this.gameObject, iTween.Hash(
                                                    "from", desiredDistance,
                                                    "to", focusDistance,
                                                    "time", 1f,
                                                    "easetype", iTween.EaseType.easeOutExpo,
                                                    "onupdate", "OnUpdateDistance"));
    }

    public void TweenOrthoSize(float aDesiredDistance)
    {
        iTween.ValueTo(this.gameObject, iTween.Hash(
                                                    "from", desiredOrthoSize,
                                                    "to", aDesiredDistance,
                                                    "time", 1f,
                                                    "easetype", iTween.EaseType.easeOutExpo,
                                                    "onupdate", "OnUpdateOrthoSize"));
    }

    public void AdjustOrthoSize()
    {
        // The ratio of current to maximum distance scales the ortho size: 50 of 500 turns a size
        // of 20 into 2, and the setter pushes it to all switchers.
        float diffOrthoSize = currentDistance / maxDistance;

        DesiredOrthoDistance *= diffOrthoSize;
    }

    bool IsNotCranePart(GameObject aObject)
    {
        return aObject.GetComponent<CranePartLogic>() == null;
    }

    public bool IsNotText(GameObject aObject)
    {
        return aObject.GetComponent<TextObjectLogic>() == null;

    }

    private void OnUpdateOrthoSize(float value)
    {
        desiredOrthoSize = value;
    }

    private void OnUpdateDistance(float value)
    {
        desiredDistance = value;
    }

    public void OnTweenComplete()
    {
        mCanMove = true;
    }

    public float zoomAtValue;
    public void Zoom(float aZoomValue)
    {
        zoomAtValue = aZoomValue;
        if (mSwitcher.IsOrtho)
        {
            // Ortho steps are a fifth of the perspective step, so 25 adds 5 to the size but 25 to
            // the distance; positive values zoom out.
            desiredOrthoSize = Mathf.Clamp(desiredOrthoSize + (aZoomValue/5), minOrthoSize, maxOrthoSize);
        }
        else
        {
            desiredDistance = Mathf.Clamp(desiredDistance + aZoomValue, minDistance, maxDistance);
        }


    }





    public bool CanMove
    {
        set { mCanMove = value; }
        get { return mCanMove; }
    }



    /// <summary>
    /// Calc angle between the target, the point at the target's height and the point on the y == 0 plane
    /// </summary>
    /// <param name="x">object.transform.position.x</param>
    /// <param name="z">object.transform.position.z</param>
    /// <returns>a negative angle in degrees</returns>
    int GetAngle(float x, float z)
    {
        if (target.position.y == 0)
        {
            return 0;
        }
        // Horizontal distance from the target to the point at its own height, divided by the
        // distance to the ground point, is the cosine of the angle; a target 3 units up with a
        // point 4 units across gives acos(0.8), about 36.9 degrees, which is returned as -36.
        float a = Vector3.Distance(target.position, new Vector3(x, target.position.y, z));
        float c = Vector3.Distance(target.position, new Vector3(x, 0, z));
        return (int)(Mathf.Acos(a / c) * Mathf.Rad2Deg * -1);
    }

    static float ClampAngle(float angle, float min, float max)
    {
        // Wraps only one turn before clamping, so 370 becomes 10 and then falls inside the pitch
        // limits.
        if (angle < -360f)
        {
            angle += 360f;
        }
        if (angle > 360f)
        {
            angle -= 360f;
        }
        return Mathf.Clamp(angle, min, max);
    }

    public void ChangeUserMode(EUserModes aMode)
    {
        // Re-enabling the component triggers OnEnable, which sets mCanMove and runs Init again.
        enabled = (aMode == EUserModes.Normal) || (aMode == EUserModes.Edit) || (aMode == EUserModes.Print) || (aMode == EUserModes.ImageScale) || (aMode == EUserModes.EditJobsite) || aMode == EUserModes.SearchSetup;
    }

    public float CurrentDistance 
    {
        get { return currentDistance; }
    }

    public Vector3 Position
    {
        set { position = value; }
        get { return position; }
    }

    private void UpdatePanning()
    {
    }
}
