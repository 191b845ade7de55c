/*
 * Drives a first-person humanoid avatar from desktop input every frame, and also holds touch,
 * head-tilt and joystick handlers plus an automated turn-then-walk toward a chosen point. Update
 * runs PC_Input, which reads keyboard and mouse and calls the walk and turn helpers, and then
 * places walkingTarget in front of the hips. Those helpers forward speed-scaled vectors or angles
 * to the manager singleton's humanoidControl. State is shared through two static flags on
 * IXTELIX_OvrInputUtility: hasKeyboardInputWalking marks manual movement, and isAutomatedWalking
 * marks a running AutomatedWalking coroutine. The manual helpers return early while
 * isAutomatedWalking is set, and automation refuses to start while either flag is set.
 */
using System.Collections;
using System.Collections.Generic;
using Passer.Humanoid;
using UnityEngine;

public class HumanoidMovement : MonoBehaviour {
    [Header("Manual Walking")]
    public GameObject walkingHUDCardboard;

    /// <summary>
    /// Repositioned every frame by SetWalkingTargetPosition so that it lies just below floor level,
    /// ahead of the hips.
    /// </summary>
    public GameObject walkingTarget;
    /// <summary>
    /// Shown or hidden by ToggleWalking, which leaves it unchanged while automated walking runs.
    /// </summary>
    public GameObject walkingDirectionsContainer;
    /// <summary>
    /// Multiplies the forward and backward move vectors; sidewardSpeed scales the sideways ones and
    /// is also the top speed of the head-tilt side step.
    /// </summary>
    public float walkSpeed;
    public float sidewardSpeed;
    /// <summary>
    /// Multiplies the angle passed to Rotate for keyboard and touch turns.
    /// </summary>
    public float turnSpeed;
    /// <summary>
    /// Rotate amount per frame with the cursor at the far left or right screen edge while the right
    /// button is held; it falls linearly to zero at the screen centre.
    /// </summary>
    public float mouseTurnMaxSpeed;
    
    [Header("Automated Walking")]
    GameObject walkTowardPoint;
    /// <summary>
    /// PC_Input stops and clears this coroutine whenever either walking flag is set.
    /// </summary>
    Coroutine stopWalkingCo;

    /// <summary>
    /// These gates are checked by KeyboardInput, MouseWalking and AutomatedWalking, not by the Walk
    /// helpers themselves, so any direct caller of WalkForward and the like bypasses them.
    /// </summary>
    public bool CanWalkForward { get; set; } = true;
    public bool CanWalkBackward { get; set; } = true;
    public bool CanWalkLeft { get; set; } = true;
    public bool CanWalkRight { get; set; } = true;

    /// <summary>
    /// Values count up from 25, so MOVEMENTUI is 26 and LOOK_AT_MOVEMENT is 27.
    /// </summary>
    public enum MovementLayers {
        MOVEMENT = 25,
        MOVEMENTUI,
        LOOK_AT_MOVEMENT,
    }
    /// <summary>
    /// Mouse Y at the last pitch step; Mouselooking takes another step only once the cursor has
    /// moved more than one pixel away from it.
    /// </summary>
    private float mouseYVertPos;

    /// <summary>
    /// Each flag is true while its double-tap watcher runs, so a second key press inside the window
    /// does not start a second watcher.
    /// </summary>
    bool turn180Checking, turn90LChecking, turn90RChecking;

    /// <summary>
    /// Records that the vertical axis moved the avatar, so StopWalking is called once when the axis
    /// returns to zero, not on every idle frame.
    /// </summary>
    bool joystickInputActive;

    void Start () {
        StartCoroutine(InitPosition());

        // The HUD is only ever switched on here, never off.
        if (IXTELIXSingleton<GlobalInputController>.Instance.IsCardboardMode)
            walkingHUDCardboard.SetActive(true);
    }

    // initialize the navmeshagent position
    IEnumerator InitPosition () {
        // The same leftward move is issued on three consecutive frames, with a yield between each
        // so every call lands in its own update, and Stop follows on the fourth frame.
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Move(Vector3.left);
        yield return null;
        // ReSharper disable once Unity.PerformanceCriticalCodeInvocation
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Move(Vector3.left);
        yield return null;
        // ReSharper disable once Unity.PerformanceCriticalCodeInvocation
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Move(Vector3.left);
        yield return null;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Stop();
        yield return null;
    }

    void Update() {
        PC_Input();
        
        SetWalkingTargetPosition();
    }

    void PC_Input() {
        /* Custom Meeting Room Implementation:
         * This can be set to allow the person to look around the meeting room
         * while seated, so the player can point at certain screens to ask for 
         * a larger or smaller screens. This does not allow full rotations to 
         * limit the scope of interaction to the seat and user
         */
        if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInMeetingRoomSeat) {
            // The early return also skips keyboard walking and the seat-exit check below, so a
            // seated user cannot be teleported out from here; the 15 limits how far MouseTurning
            // may turn.
            Mouselooking();
            MouseTurning(15f);
            return;
        }

        KeyboardInput();
        Mouselooking();
        MouseTurning();
        //Keyboard and Mouse movement, use same controls as checks so they won't clash.
        if (Input.GetMouseButton(0) && Input.GetMouseButton(1)) {
            // Runs after KeyboardInput in the same frame, so mouse walking and key walking both
            // end up setting the same flag.
            MouseWalking();
        } else if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1)) {
            // Releasing either button clears the flag and stops all motion, even if a walking key
            // is still held; KeyboardInput raises the flag again on the next frame in that case.
            IXTELIX_OvrInputUtility.hasKeyboardInputWalking = false;
            StopWalking();
        }

        // Any walking leaves the seat. While the right button alone is held, which is mouse
        // turning, the flags do not teleport; with both buttons held they do, and so does any
        // walking without the right button.
        if (IXTELIX_OvrInputUtility.isAutomatedWalking || IXTELIX_OvrInputUtility.hasKeyboardInputWalking) {
            if(stopWalkingCo != null) {
                StopCoroutine(stopWalkingCo);
                stopWalkingCo = null;
            }
            if (Input.GetMouseButton(1)) {
                if (Input.GetMouseButton(0)) {
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.TeleportOutOfSeat();
                }
            } else {
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.TeleportOutOfSeat();
            }
        }
    }

    void SetWalkingTargetPosition() {
        // Copying the hip pose first makes the Translate below move along the hip's own forward
        // axis. For example, hips at (0,1,0) facing +Z give (0,1,2), which the last line then
        // drops to (0,-0.1,2).
        walkingTarget.transform.rotation = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.hipTarget.rotation;
        walkingTarget.transform.position = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.hipTarget.position;
        walkingTarget.transform.Translate(Vector3.forward * 2f);
        // This replaces the copied hip rotation: only the yaw survives, turned by 180 degrees and
        // combined with a fixed 90 pitch and -180 roll.
        walkingTarget.transform.localEulerAngles = new Vector3(90f, walkingTarget.transform.localEulerAngles.y + 180f, -180f);
        // Height is forced to -0.1 whatever the hip height. A pitched hip tilts the 2-unit step,
        // so the horizontal distance comes out shorter than 2.
        walkingTarget.transform.position = new Vector3(walkingTarget.transform.position.x, -0.1f, walkingTarget.transform.position.z);
    }

    #region Phone
    
        /// <summary>
        /// Each new touch begun during a TouchWalkCo window moves the phase on from STOPPED to
        /// FORWARD to BACKWARD to WAVE; a tap in WAVE plays the wave gesture.
        /// </summary>
        public enum TouchWalkPhase {
            STOPPED, FORWARD, BACKWARD, WAVE
        }

        TouchWalkPhase touchWalkPhase;
    /// <summary>
    /// Non-null while a tap sequence is being resolved, so later taps only advance the phase
    /// instead of starting another coroutine.
    /// </summary>
    Coroutine touchWalkCo;
    /// <summary>
    /// Set when head tilt issues a side step, so the upright-head branch calls StopWalking only
    /// once instead of every frame.
    /// </summary>
    private bool isCardBoardSideStepping;
    /// <summary>
    /// When true, TouchWalkCo skips its move-or-stop decision but still waits for release and then
    /// ends walking.
    /// </summary>
    public bool isInteractingWithObject;



    /// <summary>
    /// Only the first touch is read. For example, tap, lift, then tap and hold: the phase reaches
    /// BACKWARD before the 0.75 s window ends, so the avatar walks backward until the finger lifts.
    /// </summary>
    void TouchWalk() {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                switch (touchWalkPhase) {
                    case TouchWalkPhase.STOPPED: // First tap
                        touchWalkPhase = TouchWalkPhase.FORWARD;
                        print("stop->FORWARD");
                        if (touchWalkCo == null) {
                            touchWalkCo = StartCoroutine(TouchWalkCo());
                        }

                        break;
                    case TouchWalkPhase.FORWARD:
                        touchWalkPhase = TouchWalkPhase.BACKWARD;
                        print("FORWARD->BACKWARD");
                        if(touchWalkCo == null) {
                            touchWalkCo = StartCoroutine(TouchWalkCo());
                        }
                        break;
                    case TouchWalkPhase.BACKWARD:
                        touchWalkPhase = TouchWalkPhase.WAVE;
                        print("BACKWARD->WAVE");
                        if(touchWalkCo == null) {
                            touchWalkCo = StartCoroutine(TouchWalkCo());
                        }
                        break;
                    case TouchWalkPhase.WAVE:
                        // This branch can only act on a tap after the phase has already reached
                        // WAVE, which means the coroutine is still holding the sequence open.
                        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.Wave();
                        break;
                    default:
                        break;
                }
            }
        }
        // The touchCount == 0 test comes first, so GetTouch(0) is never called with no touches. On
        // release in WAVE the phase resets and the gesture toggles: from the default pose the arm
        // animator is disabled and a wave starts, otherwise the animator is re-enabled and the
        // default pose restored.
        if (Input.touchCount == 0 || Input.GetTouch(0).phase == TouchPhase.Ended) {
            if(touchWalkPhase == TouchWalkPhase.WAVE) {
                touchWalkPhase = TouchWalkPhase.STOPPED;
                if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.activeGesture == HumanoidGestures.ActiveGesture.DEFAULT_POSE) {
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.gameObject.GetComponent<HandTarget>().armAnimator.enabled = false;
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.Wave();
                } else {
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.gameObject.GetComponent<HandTarget>().armAnimator.enabled = true;
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.DefaultPose();
                }
            }
        }
    }

    IEnumerator TouchWalkCo() {
        // During this wait, further taps in TouchWalk advance the phase.
        yield return new WaitForSeconds(.75f);
        // If the finger is already up, the sequence counts as a plain tap and nothing moves.
        if(Input.touchCount == 0 || Input.GetTouch(0).phase == TouchPhase.Ended) {
            touchWalkPhase = TouchWalkPhase.STOPPED;
        }
        if (!isInteractingWithObject)
        {
            switch (touchWalkPhase) {
                case TouchWalkPhase.STOPPED:
                    StopWalking();
                    IXTELIX_OvrInputUtility.hasKeyboardInputWalking = false;
                    break;
                case TouchWalkPhase.FORWARD:
                    // Each move is issued once; StopWalking after release ends it. Setting the
                    // flag also marks this as walking, so the release below does not treat it as
                    // an object tap.
                    WalkForward();
                    IXTELIX_OvrInputUtility.hasKeyboardInputWalking = true;
                    break;
                case TouchWalkPhase.BACKWARD:
                    WalkBackward();
                    IXTELIX_OvrInputUtility.hasKeyboardInputWalking = true;
                    break;
                default:
                    break;
            }
        }
        // Polls once per frame until the first finger lifts.
        while (Input.touchCount != 0 && Input.GetTouch(0).phase != TouchPhase.Ended)
        {
            yield return null;
        }
        // A tap that never walked (released within 0.75 s, or ending in WAVE) is passed on as an
        // interaction with a touched object.
        if (!IXTELIX_OvrInputUtility.hasKeyboardInputWalking) {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.ActivateTouchInteractiveObject();
        }
        touchWalkPhase = TouchWalkPhase.STOPPED;
        StopWalking();
        IXTELIX_OvrInputUtility.hasKeyboardInputWalking = false;
        // Clearing the handle lets the next TouchWalk tap start a fresh sequence from STOPPED.
        touchWalkCo = null;
    }

    /// <summary>
    /// A first-finger drag of more than 2 pixels in a frame, either way, turns by a fixed
    /// turnSpeed; smaller drags are ignored, and turn size does not grow with drag speed.
    /// </summary>
    void TouchTurn() {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                if (Input.GetTouch(0).deltaPosition.x < -2f) {
                    TurnLeft();
                } else if (Input.GetTouch(0).deltaPosition.x > 2f) {
                    TurnRight();
                }
            }
        }
    }

    /// <summary>
    /// Outside the meeting room any tap leaves the seat. Inside it, a tap toggles between wave and
    /// default pose, the same toggle TouchWalk uses on release.
    /// </summary>
    void CardboardInSeat() {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                if (IXTELIXSingleton<RoomLoader>.Instance.currentRoom != RoomLoader.ROOMS.MEETING_ROOM) {
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.TeleportOutOfSeat();
                    return;
                }
                if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.activeGesture == HumanoidGestures.ActiveGesture.DEFAULT_POSE) {
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.gameObject.GetComponent<HandTarget>().armAnimator.enabled = false;
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.Wave();
                } else {
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.gameObject.GetComponent<HandTarget>().armAnimator.enabled = true;
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.DefaultPose();
                }
            }
        }
    }

    /// <summary>
    /// Touch walking only applies when not seated.
    /// </summary>
    void PhoneInput() {
        if(!IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat) {
            TouchWalk();
        }
    }

    /// <summary>
    /// Same as PhoneInput, plus sideways steps from head roll.
    /// </summary>
    void CheckCardboardInput() {
        if (!IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat) {
            TouchWalk();
            HeadTiltWalkSideWard();
        }
    }

    void HeadTiltWalkSideWard() {
        // walk sideways if head tilted left or right.
        Transform cameraTransform = Camera.main.transform;
        float angle = MathUtil.GetTrueAngle(cameraTransform.localEulerAngles.z);
        float currentSidewardSpeed = sidewardSpeed;
        // Roll between 10 and 30 degrees steps left at a speed rising linearly from 0 to
        // sidewardSpeed (20 gives half); 330 to 350 mirrors this for the right, where 340 gives
        // half. Rolls of 5 to 10, 350 to 355, or 30 to 330 neither move nor stop.
        if (angle > 10f && angle < 30f) {
            // walk left 
            currentSidewardSpeed = sidewardSpeed * ((angle - 10f) / 20f);
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Move(Vector3.left * currentSidewardSpeed);
            isCardBoardSideStepping = true;
        } else if (angle > 330f && angle < 350f) {
            // walk right
            currentSidewardSpeed = sidewardSpeed * ((350f - angle) / 20f);
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Move(Vector3.right * currentSidewardSpeed);
            isCardBoardSideStepping = true;
        } else if (angle < 5f || angle > 355f) {
            // turn off sideway walking still walk forward
            if (isCardBoardSideStepping) {
                isCardBoardSideStepping = false;
                StopWalking();
            }
        }
    }
    
    #endregion
    
    void ToggleWalking() {
        if (IXTELIX_OvrInputUtility.isAutomatedWalking)
            return;
        walkingDirectionsContainer.SetActive(!walkingDirectionsContainer.activeSelf);
    }

    /// <summary>
    /// rate scales the step, and 0 sends a zero vector, which DisableAllWakingDirections relies on.
    /// </summary>
    public void WalkForward(float rate = 1f)
    {
        // Every manual helper returns early while automation runs, so user input cannot fight the
        // automated path.
        if (IXTELIX_OvrInputUtility.isAutomatedWalking)
            return;

        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Move(Vector3.forward * walkSpeed * rate);
    }

    public void WalkBackward(float rate = 1f) {
        if (IXTELIX_OvrInputUtility.isAutomatedWalking)
            return;

        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Move(Vector3.back * walkSpeed * rate);
    }

    public void WalkLeft(float rate = 1f) {
        if (IXTELIX_OvrInputUtility.isAutomatedWalking)
            return;
        
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Move(Vector3.left * sidewardSpeed * rate);
    }

    public void WalkRight(float rate = 1f)
    {
        if (IXTELIX_OvrInputUtility.isAutomatedWalking)
            return;

        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Move(Vector3.right * sidewardSpeed * rate);
    }

    void TurnLeft(float rate = 1f) {
        if (IXTELIX_OvrInputUtility.isAutomatedWalking)
            return;

        // A negative angle turns left; TurnRight passes the same magnitude with a positive sign.
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Rotate(-turnSpeed * rate);
    }

    public void TurnRight(float rate = 1f)
    {
        if (IXTELIX_OvrInputUtility.isAutomatedWalking)
            return;

        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Rotate(turnSpeed * rate);
    }

    /// <summary>
    /// The sign of rate picks the direction; for example, -0.5 turns left at half turnSpeed.
    /// </summary>
    public void Turn(float rate) {
        if (IXTELIX_OvrInputUtility.isAutomatedWalking)
            return;

        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Rotate(rate * turnSpeed);
    }

    public void Walk(float val)
    {
        // Only the sign matters: 0.1 walks forward at full speed, and zero or any negative value
        // walks backward at full speed.
        if (val > 0)
        {
            WalkForward();
        } else {
            WalkBackward();
        }
    }

    public void StopWalking()
    {
        // The walking flags are left as they are; every caller clears them itself where needed.
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Stop();
    }

    // Mouse Messages
    // These messages detect mouse behaviour when informal walking
    //    is used. This includes looking up and down, and turning
    //    left and right when using informal controls.
    // 

    // Looking up and down when pressing LMB
    public void Mouselooking()
    {
        // Each qualifying frame pitches by a fixed 0.5 degrees, however far the cursor moved.
        float mouseSensitivity = 0.5f;
        float clampTime = 1;
        float lowerAngleLimit = 70f;
        float upperAngleLimit = 290f;
        // Only allow camera rotation while only the left mouse button is down
        if (Input.GetMouseButton(0) && !Input.GetMouseButton(1) && !IXTELIXSingleton<DoNotDestroyData>.Instance.IsExecutiveKeyDown())
        {

            Transform rotationTransform = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.firstPersonCamera;
            // mouseYVertPos only updates when a step is taken, so a slow drag builds up until it
            // passes one pixel.
            if(mouseYVertPos < Input.mousePosition.y - clampTime)
            {
                rotationTransform.transform.Rotate(Vector3.left * mouseSensitivity);
                mouseYVertPos = Input.mousePosition.y;
                
                // Clamp Camera Rotation
                float transformAngle = rotationTransform.transform.localEulerAngles.x;
                // Pitch stays within 70 degrees of level. Moving up lowers the Euler x below 360;
                // reaching, say, 289.5 lands inside (70,290) and snaps to 290. Moving down past
                // 70, for example to 70.5, snaps back to 70.
                if (transformAngle > lowerAngleLimit && transformAngle < upperAngleLimit)
                {
                    rotationTransform.transform.localEulerAngles = new Vector3(upperAngleLimit, rotationTransform.transform.localEulerAngles.y, rotationTransform.transform.localEulerAngles.z);
                }
            }
            else if (mouseYVertPos > Input.mousePosition.y + clampTime)
            {
                rotationTransform.transform.Rotate(Vector3.left * -(mouseSensitivity));
                mouseYVertPos = Input.mousePosition.y;
                
                // Clamp Camera Rotation
                float transformAngle = rotationTransform.transform.localEulerAngles.x;
                if (transformAngle > lowerAngleLimit && transformAngle < upperAngleLimit)
                {
                    rotationTransform.transform.localEulerAngles = new Vector3(lowerAngleLimit, rotationTransform.transform.localEulerAngles.y, rotationTransform.transform.localEulerAngles.z);
                }
            }

        }
    }

    // Turning left and right when pressing RMB
    public void MouseTurning(float limit = 0) {
        // Turn rate is the cursor's distance from the screen centre as a fraction of half the
        // width. On a 1920-pixel screen, x = 480 gives 1 - 480/960 = 0.5, which turns left at half
        // of mouseTurnMaxSpeed.
        float maxRate = 0;

        if (Input.GetMouseButton(1)) {
            if (Input.mousePosition.x < Screen.width / 2f) {
                maxRate = Input.mousePosition.x / (Screen.width / 2f);
                maxRate = 1 - maxRate;
                
                if (limit != 0) {
                    // With limit 15, a left turn is allowed at yaw below 25 or above 345, and a
                    // right turn at yaw below 15 or above 335. Each direction thus stays inside
                    // roughly 345 to 15, but may still turn back from up to 10 degrees beyond the
                    // far side.
                    if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid().transform.localEulerAngles.y < limit + 10 ||
                        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid().transform.localEulerAngles.y > 360f - limit) {
                        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Rotate(-mouseTurnMaxSpeed * maxRate);
                    }
                } else {
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Rotate(-mouseTurnMaxSpeed * maxRate);
                }
                
                return;
            }
            // On the right half this rate runs from 0 at the centre to 1 at the right edge.
            maxRate = (Input.mousePosition.x - Screen.width / 2f) / (Screen.width / 2f);
            if (limit != 0) {
                if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid().transform.localEulerAngles.y < limit ||
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid().transform.localEulerAngles.y > 360f - limit - 10f) {
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Rotate(mouseTurnMaxSpeed * maxRate);
                }
            } else {
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Rotate(mouseTurnMaxSpeed * maxRate);
            }
        }
    }

    public void MouseWalking() {
        // Moves directly instead of through WalkForward, so the automation check does not apply;
        // PC_Input's teleport check runs in the same frame.
        if (CanWalkForward) {
            IXTELIX_OvrInputUtility.hasKeyboardInputWalking = true;
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Move(Vector3.forward * walkSpeed);
        }
    }
    
    // Keyboard Messages
    // These messages detect keyboard behaviour when informal walking
    //      is used. This includes using wasd or arrow keys to move left,
    //      right, backward and forward.
    // 
    void KeyboardInput() {
        // Three independent axes each follow the same pattern: while a key is held the move
        // repeats, and on key release the avatar stops. StopWalking halts all motion, so releasing
        // A while W is held stops forward walking until the next frame reissues it. A blocked
        // direction does nothing while held and only stops on release.
        if ((Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow)) && CanWalkForward)
        {
            IXTELIX_OvrInputUtility.hasKeyboardInputWalking = true;
            WalkForward();
        }
        else if ((Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)) && CanWalkBackward)
        {
            IXTELIX_OvrInputUtility.hasKeyboardInputWalking = true;
            WalkBackward();
        }
        else if (Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.UpArrow) ||
                 Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.DownArrow))
        {
            IXTELIX_OvrInputUtility.hasKeyboardInputWalking = false;
            StopWalking();
        }

        // Turning also sets the walking flag, so turning keys also leave a seat through PC_Input.
        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            IXTELIX_OvrInputUtility.hasKeyboardInputWalking = true;
            TurnLeft();
        }
        else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            IXTELIX_OvrInputUtility.hasKeyboardInputWalking = true;
            TurnRight();
        }
        else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.LeftArrow) ||
                 Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.RightArrow))
        {
            IXTELIX_OvrInputUtility.hasKeyboardInputWalking = false;
            StopWalking();
        }

        if (Input.GetKey(KeyCode.Q) && CanWalkLeft)
        {
            IXTELIX_OvrInputUtility.hasKeyboardInputWalking = true;
            WalkLeft();
        }
        else if (Input.GetKey(KeyCode.E) && CanWalkRight)
        {
            IXTELIX_OvrInputUtility.hasKeyboardInputWalking = true;
            WalkRight();
        }
        else if (Input.GetKeyUp(KeyCode.Q) || Input.GetKeyUp(KeyCode.E))
        {
            IXTELIX_OvrInputUtility.hasKeyboardInputWalking = false;
            StopWalking();
        }

        // These check whether S or DownArrow was pressed, 
        // to see if the player wants to turn around.
        // Turn around 180
        if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            if (!turn180Checking)
            {
                turn180Checking = true;
                StartCoroutine(Turn180());
            }
        }

        // Turn around 90 L
        if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (!turn90LChecking)
            {
                turn90LChecking = true;
                StartCoroutine(Turn90L());
            }
        }

        // Turn around 90 R
        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (!turn90RChecking)
            {
                turn90RChecking = true;
                StartCoroutine(Turn90R());
            }
        }
        // Any manual input this frame clears isAutomatedWalking, which ends AutomatedWalking's
        // loops at their next check; with no manual input the flag keeps its value.
        IXTELIX_OvrInputUtility.isAutomatedWalking = !IXTELIX_OvrInputUtility.hasKeyboardInputWalking && IXTELIX_OvrInputUtility.isAutomatedWalking;
    }

    // Turn the local avatar around 180 on the Y axis if "S" (moving backwards)
    //    key is pressed in less then 0.2s
    IEnumerator Turn180()
    {
        // Time starts at this frame's deltaTime and adds each later frame. Every extra press
        // inside 0.2 s turns this object's own transform by -180 degrees yaw, so three quick
        // presses give two turns, 360 in total.
        float timeSinceFirstKeyDown = Time.deltaTime;
        while (timeSinceFirstKeyDown < .2f)
        {
            yield return null;
            timeSinceFirstKeyDown = timeSinceFirstKeyDown + Time.deltaTime;
            if (Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - 180f, transform.localEulerAngles.z);
            }
        }
        turn180Checking = false;
    }

    // Turn the local avatar around 90 on the Y axis if "A"/left key (turning left)
    //    key is pressed in less then 0.2s
    IEnumerator Turn90L()
    {
        // Same double-tap window as Turn180, but each extra press turns -90 degrees yaw.
        float timeSinceFirstKeyDown = Time.deltaTime;
        while (timeSinceFirstKeyDown < .2f)
        {
            yield return null;
            timeSinceFirstKeyDown = timeSinceFirstKeyDown + Time.deltaTime;
            if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y - 90f, transform.localEulerAngles.z);
            }
        }
        turn90LChecking = false;
    }
    // Turn the local avatar around 90 on the Y axis if "D"/right key (turning right)
    //    key is pressed in less then 0.2s
    IEnumerator Turn90R()
    {
        // Same double-tap window, but each extra press turns +90 degrees yaw.
        float timeSinceFirstKeyDown = Time.deltaTime;
        while (timeSinceFirstKeyDown < .2f)
        {
            yield return null;
            timeSinceFirstKeyDown = timeSinceFirstKeyDown + Time.deltaTime;
            if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + 90f, transform.localEulerAngles.z);
            }
        }
        turn90RChecking = false;
    }

    void StartAutomatedWalking(GameObject _walkTowardPoint)
    {
        // Refused while any walking is active, so a new target cannot interrupt a running walk.
        if (IXTELIX_OvrInputUtility.hasKeyboardInputWalking || IXTELIX_OvrInputUtility.isAutomatedWalking)
            return;
        
        // The previous point must have CHWorldLookAtButton3D, MeshRenderer and Collider
        // components. Its mesh comes back unless bKeepMeshRenderOff is set, and its collider is
        // always turned back on.
        if (walkTowardPoint != null) {
            CHWorldLookAtButton3D button = walkTowardPoint.GetComponent<CHWorldLookAtButton3D>();
            walkTowardPoint.GetComponent<MeshRenderer>().enabled = !button.bKeepMeshRenderOff;
            walkTowardPoint.GetComponent<Collider>().enabled = true;
        }

        walkTowardPoint = _walkTowardPoint;
        // Hiding the new target and disabling its collider keeps it from being chosen again while
        // the avatar walks to it.
        walkTowardPoint.GetComponent<MeshRenderer>().enabled = false;
        walkTowardPoint.GetComponent<Collider>().enabled = false;
        IXTELIX_OvrInputUtility.isAutomatedWalking = true;
        StartCoroutine(AutomatedWalking());
    }

    /// <summary>
    /// Unlike StartAutomatedWalking, this neither hides the new point nor restores the previous
    /// one.
    /// </summary>
    void StartAutomatedPathWalking(GameObject _walkTowardPoint) {
        if (IXTELIX_OvrInputUtility.hasKeyboardInputWalking || IXTELIX_OvrInputUtility.isAutomatedWalking)
            return;
        walkTowardPoint = _walkTowardPoint;
        IXTELIX_OvrInputUtility.isAutomatedWalking = true;

        StartCoroutine(AutomatedWalking());
    }

    
    // Messages to walk and turn towards a selected point
    IEnumerator AutomatedWalking()
    {
        // reset the camera's rotation around the x axis
        Transform firstPersonCameraTransform = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.firstPersonCamera;
        // Camera pitch is levelled before the walk, and one frame passes before turning begins.
        if (null != firstPersonCameraTransform)
        {
            Vector3 camLocalRot = firstPersonCameraTransform.localEulerAngles;
            camLocalRot.x = 0;
            firstPersonCameraTransform.localEulerAngles = camLocalRot;
        }
        yield return null;

        // Turning towards closest point
        while (AutoTurnTowardsPoint()) 
        {
            // Manual input clears the flag, which ends turning early.
            if(IXTELIX_OvrInputUtility.isAutomatedWalking)
                yield return null;
            else
                break;
        }
        
        //Walking towards closest point
        while (AutomateWalkTowards() && IXTELIX_OvrInputUtility.isAutomatedWalking && CanWalkForward)
        {
            yield return null;
        }
        
        // Clearing the flag re-enables the manual helpers and allows a new automated walk.
        IXTELIX_OvrInputUtility.isAutomatedWalking = false;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Move(Vector3.zero);
    }
    
    // Automated turn towards closest object's position using the local x axis for a dot product check.
    bool AutoTurnTowardsPoint() {
        // The dot product of the hip's left direction with the direction to the target is positive
        // when the target lies to the left. Rotate(-dot) then turns left, and the turn slows as
        // the dot shrinks. For example, a target 90 degrees to the left on the same level gives
        // dot 1, so the avatar turns 1 per frame.
        Vector3 walkTowardPointPosition = walkTowardPoint.gameObject.transform.position;
        
        // we only want to compare distances on the XZ plane
        // Distance between targets on XZ-plane
        float distance = Vector3.Distance(
            new Vector3(walkTowardPointPosition.x, 0,walkTowardPointPosition.z),
            new Vector3(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.hipTarget.position.x, 0, IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.hipTarget.position.z));

        // Within 1.5 units on the XZ plane no turning is done.
        if (distance < 1.5f) 
            return false;
        
        Transform hipTargetTransform = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.hipTarget;
        Vector3 hipTargetRight = hipTargetTransform.TransformDirection(Vector3.left);
        Vector3 directionToTarget = walkTowardPointPosition - hipTargetTransform.position;
        float dotResult = Vector3.Dot(hipTargetRight.normalized, directionToTarget.normalized);
        // Turning ends once the dot is within ±0.01 of zero, about 0.57 degrees from facing the
        // target.
        const float threshold = 0.01f;

        if (!MathUtil.IsInRange(dotResult, -threshold, threshold)) {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Rotate(-dotResult);
            return true;
        }
        
        return false;
    }
    
    // This is the current cylinder that the player will walk toward.
    // If its distance is less than 1 it will return false.
    // If it is more than 1 it will walk forward
    bool AutomateWalkTowards() {
        // The avatar walks along its current facing, not toward the point, so it relies on the
        // turn phase having aimed it; a distance of exactly 1 also stops.
        Vector3 walkTowardPointPosition = walkTowardPoint.gameObject.transform.position;
        
        // we only want to compare distances on the XZ plane
        // Distance between targets on XZ-plane
        float distance = Vector3.Distance(
            new Vector3(walkTowardPointPosition.x, 0,walkTowardPointPosition.z),
            new Vector3(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.hipTarget.position.x, 0, IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.hipTarget.position.z));
        
        if (distance > 1f) {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl.Move(Vector3.forward * walkSpeed);
            return true;
        }

        return false;
    }

    public void EnableAllWakingDirections() {
        CanWalkForward = true;
        CanWalkBackward = true;
        CanWalkLeft = true;
        CanWalkRight = true;
    }
    
    public void DisableAllWakingDirections() {
        // A zero move is sent before the lock, unless automation is running; clearing
        // CanWalkForward then ends an automated walk at its next check.
        WalkForward(0);

        CanWalkForward = false;
        CanWalkBackward = false;
        CanWalkLeft = false;
        CanWalkRight = false;
    }
    
    // Used to control the movement and desktop gesture controls
    void JoystickInput() {
        JoystickMovement();
        JoystickGestures();
    }
    
    void JoystickMovement() {
        // The value is the named axis from Unity's input manager, between -1 and 1; Walk uses only
        // its sign.
        float vertical = Input.GetAxis("Vertical");

        if (vertical != 0) {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.Walk(vertical);
            joystickInputActive = true;
        } else {
            if (joystickInputActive) {
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.StopWalking();
                joystickInputActive = false;
            }
        }
    }

    void JoystickGestures() {
        // A toggles the wave once per press (GetButtonDown), while B, X and Y repeat every frame
        // they are held; the else-if chain gives an A press priority.
        if (Input.GetButtonDown("A")) {
            if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.activeGesture == HumanoidGestures.ActiveGesture.WAVE) {
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.DefaultPose();
            } else {
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.Wave();
            }
        }
        else if (Input.GetButton("B")) {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.DefaultPose();
        }
        else if (Input.GetButton("X")) {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.FistBump();
        }
        else if (Input.GetButton("Y")) {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.Point();
        }
    }
}
