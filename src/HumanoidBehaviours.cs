/*
 * Drives the player's humanoid through seating, the map HUD and gaze interaction. A seat teleport
 * moves the humanoid controller onto the seat's child TeleportTarget with gravity and the pose
 * cleared, and getting out restores these over several frames. The three CheckFor methods each
 * raycast along the first-person camera's forward on one layer and keep the last component they
 * hit in a field, so enter and exit events fire only when the target changes.
 * CheckForLookAt3DButtons clears TouchInteractionTarget on each call and CheckForSeats may set it,
 * and ActivateTouchInteractiveObject then uses it up.
 */
using UnityEngine;
using System.Collections;
using Passer;
using Passer.Humanoid;
using RootMotion.FinalIK;

public class HumanoidBehaviours : MonoBehaviour
{
    /// <summary>
    /// Last UI button the gaze ray entered; each check compares against it so OnPointerEnter and
    /// OnPointerExit fire only on a change.
    /// </summary>
    private CHWorldLookAtButton chWorldLookAtButton;
    private CHWorldLookAtButton3D chWorldLookAtButton3D;
    /// <summary>
    /// Magnifier currently active under gaze, or null when there is none.
    /// </summary>
    private Magnifier magnifier;

    public Passer.Humanoid.Pose tPose;
    public bool isInSeat;
    public bool isInMeetingRoomSeat;
    public Camera thirdPersonCamera;
    public GameObject reticle;

    public bool isMeetingHost;

    /// <summary>
    /// Tracks whether ExpoRoomHud was last shown through SetMapActive; Update closes the map when
    /// walking starts.
    /// </summary>
    private bool isMapOpen;

    /// <summary>
    /// When set, GetOutOfSeat loads the lobby once the player is up, clearing the flag through the
    /// humanoid manager's reference.
    /// </summary>
    public bool teleportHome;

    public bool TeleportationEnabled { get; set; }

    /// <summary>
    /// Seat collider under gaze, set by CheckForSeats and consumed by
    /// ActivateTouchInteractiveObject.
    /// </summary>
    public GameObject TouchInteractionTarget {get;set;}

    /// <summary>
    /// Values are Unity layer indices; each check builds its mask by shifting 1 by the index.
    /// </summary>
    public enum LookAtLayers
    {
        Magnify = 9,
        LOOK_AT_UI = 28,
        LOOK_AT_3D = 29,
        LOOK_AT_3D_CARDBOARD = 30,
    }

    void Start()
    {
    }

    public void Calibrate()
    {
		IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Calibrate();
    }

    /// <summary>
    /// Calls Calibrate after a two-second wait measured in scaled game time, as WaitForSeconds
    /// uses.
    /// </summary>
    IEnumerator CalibrateCo()
    {
        yield return new WaitForSeconds(2.0f);
		IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Calibrate();
    }

    void ToggleHandTracking()
    {
    }

    void ToggleTeleporting()
    {
        TeleportationEnabled = !TeleportationEnabled;
    }

    /// <summary>
    /// Expects the seat's first child to carry a TeleportTarget. Gravity is switched off before the
    /// move so it cannot pull the body off the seat, then this object is turned to a yaw of 270
    /// degrees and the animator and pose are cleared so the seated posture is not overridden.
    /// </summary>
    public void TeleportToSeat(GameObject seat)
    {
        TeleportTarget _teleportTarget = seat.transform.GetChild(0).GetComponent<TeleportTarget>();
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.useGravity = false;

        _teleportTarget.IXTELIXTeleportToPosition(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl);

        transform.localEulerAngles = new Vector3(0f, 270f, 0f);
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.animatorEnabled = false;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.pose = null;

        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.ResetHumanoidParent();

        isInSeat = true;

        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.DefaultPose();

        //trick mobile hud so that it has a pose icon active
        GameObject _mobileHudObject = GameObject.Find("MobileHUD");
        // The MobileHUD object may not exist in the scene, so both the object and its component
        // are null-checked before the icons are reset.
        MobileHUD _mobileHud = null != _mobileHudObject ? _mobileHudObject.GetComponent<MobileHUD>() : null;
        if (null != _mobileHud)
        {
            _mobileHud.ResetGestureIcons();
        }
    }

    /// <summary>
    /// Same sequence as TeleportToSeat, except that the animator is switched back on before the
    /// default pose and the MobileHUD icons are not reset.
    /// </summary>
    public void TeleportToPodium(GameObject seat)
    {
        TeleportTarget _teleportTarget = seat.transform.GetChild(0).GetComponent<TeleportTarget>();
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.useGravity = false;

        _teleportTarget.IXTELIXTeleportToPosition(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl);

        transform.localEulerAngles = new Vector3(0f, 270f, 0f);
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.animatorEnabled = false;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.pose = null;

        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.ResetHumanoidParent();

        isInSeat = true;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.animatorEnabled = true;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.DefaultPose();
    }

    public void TeleportOutOfSeat()
    {
        // Guarded by isInSeat, and the flag is cleared before the coroutine starts, so repeated
        // calls start only one stand-up sequence.
        if (isInSeat)
        {
            isInSeat = false;
            StartCoroutine(GetOutOfSeat());
        }
    }

    /// <summary>
    /// The steps are spread one frame apart: a T-pose is applied for a frame and then cleared, then
    /// the animator and gravity come back, so each change takes effect on its own frame. After that
    /// it resets gestures, recalibrates and, if teleportHome is set, loads the lobby.
    /// </summary>
    IEnumerator GetOutOfSeat()
    {
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.pose = tPose;

        yield return null;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.pose = null;

        yield return null;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.animatorEnabled = true;

        yield return null;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.useGravity = true;

        yield return null;

        // Set Bool
        if (isInMeetingRoomSeat)
        {
            isInMeetingRoomSeat = false;
        }

		IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.DefaultPose();
		IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Calibrate();

        // Go to lobby after getting out the seat
        if (teleportHome)
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.teleportHome = false;

            IXTELIXSingleton<RoomLoader>.Instance.LoadNewRoom(RoomLoader.ROOMS.LOBBY);
        }
    }

    public void SetMapActive(bool _isActive)
    {
        // Does nothing when RoomLoader disallows the map; otherwise it finds ExpoRoomHud by name
        // on every call and shows or hides it, recording the state in isMapOpen.
        if (IXTELIXSingleton<RoomLoader>.Instance.AllowMap())
        {
            HudPositionManager _hudPositionManager = GameObject.Find("ExpoRoomHud").GetComponent<HudPositionManager>();
            this.isMapOpen = _isActive;
            _hudPositionManager.SetActive(isMapOpen);
        }
    }

    void Update()
    {
        if (isMapOpen)
        {
            // While the map is open, automated or keyboard walking closes it, so the HUD does not
            // stay up during movement.
            if (IXTELIX_OvrInputUtility.isAutomatedWalking || IXTELIX_OvrInputUtility.hasKeyboardInputWalking)
            {
                HudPositionManager _hudPositionManager = GameObject.Find("ExpoRoomHud").GetComponent<HudPositionManager>();
                _hudPositionManager.SetActive(false);
                isMapOpen = false;
            }
        }
    }

	/// <summary>
	/// Recursively disables LineRenderers down the hierarchy. It descends only through children
	/// that have a LineRenderer, and the first one found already disabled ends the pass at that
	/// level, treating its subtree as already done.
	/// </summary>
	private void DisableSkeleton(Transform parent)
	{
		foreach (Transform child in parent)
		{
			LineRenderer _lineRenderer = child.gameObject.GetComponent<LineRenderer>();

			if (_lineRenderer != null)
			{
				if (!_lineRenderer.enabled)
				{
					// return early for performance reason
					return;
				}

				_lineRenderer.enabled = false;
				DisableSkeleton(child);
			}
		}
	}

	/// <summary>
	/// Casts up to 30 units on the LOOK_AT_UI layer (mask 1 &lt;&lt; 28). A hit without a
	/// CHWorldLookAtButton leaves the current button as it is. A new button exits the old one,
	/// stops walking and enters the new one. A miss exits and clears the current button and stops
	/// walking.
	/// </summary>
	public void CheckForLookAtUIButtons()
    {
        //layer mask for the collision, in this case can only collide with layer 28
        int layerMask = 1 << (int)LookAtLayers.LOOK_AT_UI;
        RaycastHit _hit;

        //cast a ray from a bit in front of the start position
        if (Physics.Raycast(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.firstPersonCamera.position, IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.firstPersonCamera.TransformDirection(Vector3.forward), out _hit, 30, layerMask))
        {
			// fire a look at UI script
			CHWorldLookAtButton _lookAtUI = _hit.collider.transform.gameObject.GetComponent<CHWorldLookAtButton>();
			if(_lookAtUI == null)
            {
                // early return to be more efficient
                return;
            }

            if(chWorldLookAtButton != null)
            {
                if(chWorldLookAtButton == _lookAtUI)
                {
                    // early return to be more efficient
                    return;
                }

                    chWorldLookAtButton.OnPointerExit();
				IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.StopWalking();
            }

            chWorldLookAtButton = _lookAtUI;
            chWorldLookAtButton.OnPointerEnter();
        }
        else if (chWorldLookAtButton != null)
        {
            chWorldLookAtButton.OnPointerExit();
            chWorldLookAtButton = null;
			IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.StopWalking();
		}
    }

    /// <summary>
    /// Same scheme as the UI check, but on LOOK_AT_3D within 10 units. A hit object without a
    /// CHWorldLookAtButton3D is tried as a seat, and any 3D button still entered is exited. Unlike
    /// the UI check, walking is not stopped here.
    /// </summary>
    public void CheckForLookAt3DButtons()
    {
        //layer mask for the collision, in this case can only collide with layer 29
        int layerMask = 1 << (int)LookAtLayers.LOOK_AT_3D;
        RaycastHit _hit;
        // only a seat looked at now stays the touch target (CheckForSeats)
        TouchInteractionTarget = null;

        //cast a ray from a bit in front of the start position
        if (Physics.Raycast(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.firstPersonCamera.position, IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.firstPersonCamera.TransformDirection(Vector3.forward), out _hit, 10, layerMask))
        {
            // fire a look at UI script
            CHWorldLookAtButton3D _lookAtUI = _hit.collider.transform.gameObject.GetComponent<CHWorldLookAtButton3D>();

            if (_lookAtUI == null)
            {
                // Check If hit a seat button
                CheckForSeats(_hit.collider.transform.gameObject);

                // leave the last 3D button looked at
                if (chWorldLookAtButton3D != null)
                {
                    chWorldLookAtButton3D.OnPointerExit();
                    chWorldLookAtButton3D = null;
                }

                // early return to be more efficient
                return;
            }

            if (chWorldLookAtButton3D != null)
            {
                if (chWorldLookAtButton3D == _lookAtUI)
                {
                    // early return to be more efficient
                    return;
                }

                chWorldLookAtButton3D.OnPointerExit();
            }

            chWorldLookAtButton3D = _lookAtUI;
            chWorldLookAtButton3D.OnPointerEnter();
        }
        else if (chWorldLookAtButton3D != null)
        {
            chWorldLookAtButton3D.OnPointerExit();
            chWorldLookAtButton3D = null;
        }
    }

    /// <summary>
    /// Casts 15 units on the Magnify layer (mask 1 &lt;&lt; 9). Hitting the same magnifier again
    /// only updates its view point. A different magnifier deactivates the old one, activates the
    /// new one and flags the movement as interacting. A miss deactivates and clears it and lowers
    /// the flag. A hit without a Magnifier returns and leaves the current one alone.
    /// </summary>
    public void CheckForMagnifier()
    {
        //layer mask for the collision, in this case can only collide with layer 9
        int layerMask = 1 << (int)LookAtLayers.Magnify;
        RaycastHit _hit;

        //cast a ray from a bit in front of the start position
        if (Physics.Raycast(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.firstPersonCamera.position, IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.firstPersonCamera.TransformDirection(Vector3.forward), out _hit, 15, layerMask))
        {
            //fire a look at UI script
            Magnifier _magnifier = _hit.collider.transform.gameObject.GetComponent<Magnifier>();

            if (_magnifier == null)
            {
                return;
            }

            // look at new magnifier
            if (magnifier != null)
            {
                if (magnifier == _magnifier)
                {
                    magnifier.ActivateAndView(_hit.point);
                    return;
                }

                // deactive last magnifier hit
                magnifier.DeActivate();
            }

            // active magnifier
            magnifier = _magnifier;
            magnifier.ActivateAndView(_hit.point);
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.isInteractingWithObject = true;
        }
        else if (magnifier != null)
        {
            magnifier.DeActivate();
            magnifier = null;
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.isInteractingWithObject = false;
        }
    }

    public void CheckForSeats(GameObject hitObj)
    {
        // The hit object counts as a seat when its parent's name contains Chair, Sofa or Couch;
        // the object must have a parent.
        if (hitObj.transform.parent.gameObject.name.Contains("Chair") ||
            hitObj.transform.parent.gameObject.name.Contains("Sofa") ||
            hitObj.transform.parent.gameObject.name.Contains("Couch"))
        {
            TouchInteractionTarget = hitObj;
        }
    }

    /// <summary>
    /// Chair names go to IXTELIXSitInChair, and Sofa or Couch names go to IXTELIXSitInSofa. Chair
    /// is tested first, so a parent whose name contains both takes the chair path. The target is
    /// cleared afterwards in every case, so one call uses up one gaze selection.
    /// </summary>
    public void ActivateTouchInteractiveObject()
    {
        if (TouchInteractionTarget != null)
        {
            if (TouchInteractionTarget.transform.parent.gameObject.name.Contains("Chair"))
            {
                TouchInteractionTarget.GetComponent<IXTELIXSitInChair>().TeleportToSeat();
            }
            else if (TouchInteractionTarget.transform.parent.gameObject.name.Contains("Sofa") ||
            TouchInteractionTarget.transform.parent.gameObject.name.Contains("Couch"))
            {
                TouchInteractionTarget.GetComponent<IXTELIXSitInSofa>().TeleportToSeat();
            }
        }

        TouchInteractionTarget = null;
    }

	// Enable First Person View
	public void ToggleFirstAndThirdPersonView(bool enabled = false)
    {
        // The third-person camera is enabled only when true is passed; the default of false leaves
        // the first-person view.
        thirdPersonCamera.enabled = enabled;
    }

    public void ToggleCrosshair()
    {
        // Crosshair on
        reticle.SetActive(IXTELIXSingleton<GlobalInputController>.Instance.IsCrosshairOn);
    }

    #region Classes

    /// <summary>
    /// Plain pair of a position and a rotation for a stored location.
    /// </summary>
    public class FieldOperatorLocation
    {
        public Vector3 position;
        public Quaternion rotation;

        public FieldOperatorLocation(Vector3 _position, Quaternion _rotation)
        {
            this.position = _position;
            this.rotation = _rotation;
        }
    }
    #endregion
}
