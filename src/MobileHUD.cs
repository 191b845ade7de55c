/*
 * Drives the mobile on-screen HUD. At start it merges the two button columns into one right-hand
 * column. After that it answers button taps by toggling joysticks, phone look, crosshair, map,
 * camera view, gestures and push-to-talk, passing changes on to the humanoid manager singleton,
 * GlobalInputController, RoomLoader, AssetLoader or VoiceManager. Icons show state by colour
 * through TurnIconOnOff. Help and Save need two taps: the first arms the button and starts a timer
 * coroutine that disarms it, and a second tap before the timer ends performs the action. Each
 * physics step re-checks which room buttons may be shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Passer.Humanoid;
using Photon.Pun;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Photon.Realtime;
using Photon.Voice.Unity;

//This script handles the buttons and panels of the mobile HUD. 
public class MobileHUD : MonoBehaviour
{
    // Debug controls
    [SerializeField] private bool DebugOn = false;
    // Version Output
    private string debugVersionOutput = "0.02";

    // ------ Gesturing ------
    private enum Gestures
    {
        NONE,
        WAVE,
        SHAKE,
        POINT,
        FIST
    };
    private bool bGesturesOn = true;
    private bool bJoysticksOn = true;
    /// <summary>
    /// True means phone look is enabled in GlobalInputController; the right joystick is shown only
    /// while this is false and joysticks are on.
    /// </summary>
    private bool bLook = true;
    private bool isCrossHairOn = false;
    private bool isMapOn = false;
    private bool bHasTalked = false;

    [Header("Other Scripts")]
    public TextMeshProUGUI debugTextOutput1;
    public TextMeshProUGUI debugTextOutput2;

    [Header("Gesture Icons")]
    public Image pointIMG;
    public Image waveIMG;
    public Image fistBumpIMG;
    public Image shakeHandIMG;
    public Image gestureIconIMG;
    // Currently active gesture icon
    private Image activeGestureIMG;

    [Header("Help Icon")]
    public Image helpIMG;
    public Image helpKeyboardIMG;
    bool bHelpMessagePending = false;
    /// <summary>
    /// Guards ResetHandAfterXTime so only one reset coroutine runs at a time; ResetGestureAfterTime
    /// clears it when it finishes.
    /// </summary>
    private bool bClearingGesturePending = false;
    /// <summary>
    /// True between the first and second Help tap; CancelHelpButtonCo clears it after 10 seconds.
    /// </summary>
    private bool bHelpButtonActive = false;
    /// <summary>
    /// True between the first and second Save tap; CancelSaveButtonCo clears it after 5 seconds.
    /// </summary>
    private bool bSaveButtonActive = false;
    /// <summary>
    /// Handles of the running disarm timers, kept so a confirming tap can stop its timer and so a
    /// second timer is not started while one is pending.
    /// </summary>
    Coroutine helpButtonCo;
    Coroutine saveButtonCo;

    [Header("Save Icon")]
    public Image saveIMG;

    [Header("Joysticks")]
    public GameObject LeftJoystick;
    public GameObject RightJoystick;
    public Image joystickIconIMG;

    [Header("MobileHUD Panels")]
    public GameObject LeftPanel;
    public GameObject RightPanel;

    [Header("Button Containers")]
    public GameObject leftButtonContainer;
    public GameObject rightButtonContainer;

    [Header("Left Panel Buttons Images")]
    public Image mapIMG;
    public Image crosshairIMG;
    private bool bCrosshairOn = false;
    public Image cameraIMG;
    private bool bThirdPersonOn = false;
    public Image lookJoystickIMG;
    private bool bMapOn = false;
    private RoomLoader _roomLoader;

    [Header("Debug Text")]
    [SerializeField] private Text debugText;

    [Header("Cardboard UI Buttons")]
    public GameObject CardboardUI;
    public Button closeButton;
    public Button switchVRButton;
    public Button scanQRButton;

    [Header("Cameras")]
    public Transform cardboardCamera;
    public GameObject fpcCamera;

    [Header("Buttons")]
    public GameObject ReturnHomeButton;
    public GameObject ToggleMapButton;
    public GameObject ToggleCardboardButton;
    public GameObject ToggleJoysticksButton;
    public GameObject TogglePhoneLookButton;

    [Header("Look UI")]
    public GameObject LookUI;

    [Header("Map HUD")]
    public CHWorldLookAtButton[] mapNodes;
    /// <summary>
    /// Used by TurnIconOnOff and also by PushToTalk, which reads the push-to-talk icon's colour as
    /// its on/off state, so changing this value affects both.
    /// </summary>
    private Color onColor = Color.green;
    private Color offColor = Color.white;

    [Header("Audio")]
    public Image pushToTalkIMG;
    /// <summary>
    /// Indicator laid over the push-to-talk button; Update shows it only while transmitting and
    /// voice is detected.
    /// </summary>
    public Image pushToTalk_IsTalkingIMG;

    void CloseVR() { }
    void SwitchVRView() { }
    void ScanQRCode() { }

    void Awake()
    {
        // Cached for FixedUpdate's room-name check; other methods read RoomLoader.Instance
        // directly.
        _roomLoader = RoomLoader.Instance;

        closeButton.onClick.AddListener(CloseVR);
        switchVRButton.onClick.AddListener(SwitchVRView);
        scanQRButton.onClick.AddListener(ScanQRCode);

        // Init isTalkingIMG size
        pushToTalk_IsTalkingIMG.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector3(75f, 75f, 0f);
        // Set position so it is ontop of pushToTalk button
        pushToTalk_IsTalkingIMG.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(37.5f, -37.5f, 0f);
    }

    // Use this for initialization
    void Start()
    {
        // With DebugOn the parent of the debug Text is shown with the version string; otherwise it
        // is hidden.
        if (DebugOn)
        {
            debugText.transform.parent.gameObject.SetActive(true);
            debugText.text = debugVersionOutput;
        }
        else
        {
            debugText.transform.parent.gameObject.SetActive(false);
        }

        // Both containers must exist; otherwise the button layout stays as authored.
        if (null != leftButtonContainer && null != rightButtonContainer)
        {
            Transform parentT = rightButtonContainer.transform;
            Transform buttonT;

            // Put all the left buttons under the right button container
            int kidCount = leftButtonContainer.transform.childCount;
            // Each pass moves the last remaining left child to the front of the right container,
            // then re-reads the count. The loop therefore ends when the left container is empty,
            // and the left buttons keep their order ahead of the right ones. Example: left A, B
            // and right C gives B, C after the first pass and A, B, C after the second.
            while (kidCount > 0)
            {

                buttonT = leftButtonContainer.transform.GetChild(kidCount - 1);
                buttonT.parent = parentT;
                buttonT.SetAsFirstSibling();

                kidCount = leftButtonContainer.transform.childCount;
            }

            // The merged column gets 75 by 75 cells and a constraint count of 1; without a
            // GridLayoutGroup the size and anchoring are left untouched.
            GridLayoutGroup parentGLG = rightButtonContainer.GetComponent<GridLayoutGroup>();
            if (null != parentGLG)
            {
                parentGLG.cellSize = new Vector2(75.0f, 75.0f);
                parentGLG.constraintCount = 1;

                RectTransform parentRectT = rightButtonContainer.GetComponent<RectTransform>();
                if (null != parentRectT)
                {
                    // Pivot and both anchors are set to the right-middle point (1, 0.5), so the
                    // container is laid out from its right edge; its local position is then
                    // zeroed.
                    Vector2 pivotPosition = new Vector2(1, 0.5f);
                    // pivot
                    parentRectT.pivot = pivotPosition;
                    // anchor
                    parentRectT.anchorMin = pivotPosition;
                    parentRectT.anchorMax = pivotPosition;
                    rightButtonContainer.transform.localPosition = Vector3.zero;
                }
            }
        }

        // The save icon, both joysticks, the cardboard and joystick toggle buttons and the
        // cardboard UI all start hidden.
        saveIMG.gameObject.SetActive(false);

        LeftJoystick.SetActive(false);
        RightJoystick.SetActive(false);

        ToggleCardboardButton.SetActive(false);
        ToggleJoysticksButton.SetActive(false);

        CardboardUI.SetActive(false);

        // Gesture icons start shown, so the gesture icon starts green to match bGesturesOn; the
        // camera icon starts white for first-person view.
        TurnIconOnOff(gestureIconIMG, true);
        TurnIconOnOff(cameraIMG, false);

        // Toggle the room crosshair at start
        bCrosshairOn = !bCrosshairOn;
        // bCrosshairOn goes from false to true here. The same three steps as ToggleCrosshair push
        // it to GlobalInputController, the humanoid behaviours and the icon, so the first tap of
        // the crosshair button turns it off.
        GlobalInputController.Instance.IsCrosshairOn = bCrosshairOn;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.ToggleCrosshair();
        TurnIconOnOff(crosshairIMG, bCrosshairOn);

        // Phone look starts in step with bLook, which starts true.
        GlobalInputController.Instance.IsPhoneLookEnabled = bLook;
    }

    void Update()
    {
        // While transmitting, the talking indicator follows voice detection each frame; when
        // transmission is off it stays as PushToTalk left it, which is hidden.
        if (VoiceManager.Instance.recorder.TransmitEnabled)
            pushToTalk_IsTalkingIMG.enabled = VoiceManager.Instance.recorder.VoiceDetector.Detected;
    }

    void FixedUpdate()
    {
        // Runs every physics step so the Map and Return Home buttons follow room changes without
        // extra calls.
        bool allowMap = RoomLoader.Instance.AllowMap();
        string roomName = _roomLoader.currentRoom.ToString().ToLower();
        // Return Home is hidden in any room whose enum name, lower-cased, contains "lobby" or
        // "entrance". For ROOMS.LOBBY the name becomes "lobby", so the button is hidden there.
        bool roomAllowsReturnHome = !roomName.Contains("lobby") && !roomName.Contains("entrance");
        ToggleMapButton.SetActive(allowMap);
        ReturnHomeButton.SetActive(roomAllowsReturnHome);
        // The cardboard toggle button is forced hidden every step, so showing it elsewhere has no
        // lasting effect.
        ToggleCardboardButton.SetActive(false);
    }

    private void LateUpdate()
    {
    }

    private void BaseGesture()
    {
        // Takes manual control of the right hand only once; while that flag stays set, later calls
        // leave the hand target unchanged.
        if (!IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.bManualRightHandControl)
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.bManualRightHandControl = true;
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.localPosition = new Vector3(0.2632f, 1, -0.11f);
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.localEulerAngles = new Vector3(-25, 0.003f, -90);
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.gameObject.GetComponent<HandTarget>().poseMixer.SetPoseValue(1, 1f);
        }
    }

    /// <summary>
    /// The four gesture handlers share one pattern. Tapping the icon of the active gesture clears
    /// it and returns the avatar to the default pose; tapping any other icon makes it the active
    /// one and plays its gesture.
    /// </summary>
    public void Wave()
    {
        if (waveIMG == activeGestureIMG)
        {
            UpdateIconColor(Gestures.NONE, null, true);
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.DefaultPose();
        }
        else
        {
            // The reset flag is true only when another gesture was active, so that icon goes back
            // to white before the new one turns green.
            UpdateIconColor(Gestures.WAVE, waveIMG, (activeGestureIMG != null));
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.Wave();
        }
    }

    public void ShakeHand()
    {
        if (shakeHandIMG == activeGestureIMG)
        {
            UpdateIconColor(Gestures.NONE, null, true);
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.DefaultPose();
        }
        else
        {
            UpdateIconColor(Gestures.SHAKE, shakeHandIMG, (activeGestureIMG != null));
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.HandShake();
        }
    }

    public void Point()
    {
        if (pointIMG == activeGestureIMG)
        {
            UpdateIconColor(Gestures.NONE, null, true);
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.DefaultPose();
        }
        else
        {
            UpdateIconColor(Gestures.POINT, pointIMG, (activeGestureIMG != null));
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.Point();
        }
    }

    public void FistBump()
    {
        if (fistBumpIMG == activeGestureIMG)
        {
            UpdateIconColor(Gestures.NONE, null, true);
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.DefaultPose();
        }
        else
        {
            UpdateIconColor(Gestures.FIST, fistBumpIMG, (activeGestureIMG != null));
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.FistBump();
        }
    }

    private void ResetHandAfterXTime(float time)
    {
        // The flag keeps repeated calls from starting more than one reset coroutine.
        if (!bClearingGesturePending)
        {
            bClearingGesturePending = true;
            StartCoroutine(ResetGestureAfterTime(5.0f));
        }
    }
    /// <summary>
    /// After the wait it clears the second debug text and the active gesture icon. It then puts the
    /// right-hand target back to the same position, angles and pose value that BaseGesture uses.
    /// </summary>
    private IEnumerator ResetGestureAfterTime(float time)
    {
        yield return new WaitForSeconds(time);
        debugTextOutput2.text = "";
        bClearingGesturePending = false;
        UpdateIconColor(Gestures.NONE, null, true);
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.localPosition = new Vector3(0.2632f, 1, -0.11f);
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.localEulerAngles = new Vector3(-25, 0.003f, -90);
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.gameObject.GetComponent<HandTarget>().poseMixer.SetPoseValue(1, 1f);
    }

    public void ToggleMobileGUI(bool bGUIoff = false)
    {
        // Show or hide the panels, and the joystick script
        bool panelsOff = false;
        // Panels only change when both exist; since panelsOff stays false, bGUIoff alone picks
        // hiding or showing.
        if (null != LeftPanel && null != RightPanel)
        {
            if (panelsOff || bGUIoff)
            {
                LeftPanel.SetActive(false);
                RightPanel.SetActive(false);
                // Hiding also disables the MobileJoystick component on this same GameObject, and
                // showing re-enables it; both paths call RestSticks on each joystick.
                MobileJoystick mobJoystick = gameObject.GetComponent<MobileJoystick>();
                mobJoystick.enabled = false;
                LeftJoystick.GetComponent<Joystick>().RestSticks();
                RightJoystick.GetComponent<Joystick>().RestSticks();
            }
            else
            {
                LeftPanel.SetActive(true);
                RightPanel.SetActive(true);
                MobileJoystick mobJoystick = gameObject.GetComponent<MobileJoystick>();
                mobJoystick.enabled = true;
                LeftJoystick.GetComponent<Joystick>().RestSticks();
                RightJoystick.GetComponent<Joystick>().RestSticks();
            }
        }
    }

    /// <summary>
    /// activeGestureIMG is the single gesture icon coloured green. A gesture other than NONE makes
    /// activeImg the active icon, first whitening the previous one when resetActiveIcon is set.
    /// NONE whitens the current icon and clears it; the gesture handlers pass NONE only while an
    /// icon is active.
    /// </summary>
    private void UpdateIconColor(Gestures gestIn, Image activeImg, bool resetActiveIcon = false)
    {
        if (Gestures.NONE != gestIn)
        {
            if (resetActiveIcon)
            {
                // Reset previous to off color
                activeGestureIMG.color = Color.white;
            }

            activeGestureIMG = activeImg;
            // Set current active to on color
            activeGestureIMG.color = Color.green;
        }
        else
        {
            activeGestureIMG.color = Color.white;
            activeGestureIMG = null;
        }
    }

    ///---- START OF HELP BUTTON -----//
    private void ExecuteHelpButton()
    {
        // Second tap within the window: the notice is cleared, the practice room is loaded unless
        // it is already current, and the pending timer is stopped so it does not later clear a
        // newer notice.
        if (bHelpButtonActive)
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "";
            if (RoomLoader.Instance.currentRoom != RoomLoader.ROOMS.PRACTICE_ROOM)
            {
                RoomLoader.Instance.LoadNewRoom(RoomLoader.ROOMS.PRACTICE_ROOM);
            }
            bHelpButtonActive = false;
            helpKeyboardIMG.gameObject.SetActive(false);
            if (helpButtonCo != null)
            {
                StopCoroutine(helpButtonCo);
                helpButtonCo = null;
            }
        }
        else
        {
            // First tap arms the button, starts the 10-second disarm timer if none is running, and
            // shows the warning and the keyboard help image.
            bHelpButtonActive = true;
            if (helpButtonCo == null)
            {
                helpButtonCo = StartCoroutine(CancelHelpButtonCo());
            }
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "Tapping Help again will send you to the practice room";
            helpKeyboardIMG.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Runs to the end only if no second tap comes within 10 seconds. It undoes the armed state and
    /// nulls its own handle so the next first tap can start a new timer.
    /// </summary>
    IEnumerator CancelHelpButtonCo()
    {
        yield return new WaitForSeconds(10f);
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "";
        bHelpButtonActive = false;
        helpButtonCo = null;
        helpKeyboardIMG.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the first debug text after the given seconds and resets bHelpMessagePending.
    /// </summary>
    IEnumerator ExecuteAfterTime(float time, string textToRemove = "")
    {
        yield return new WaitForSeconds(time);
        debugTextOutput1.text = "";
        bHelpMessagePending = false;
    }

    public void HelpButton()
    {
        ExecuteHelpButton();
    }
    //----- END OF HELP BUTTON ------//

    //Toggles the wave, shake hand, fist bump and point gesture icons
    public void ToggleGestures(bool forceOff = false)
    {
        // forceOff always hides the gesture icons; otherwise each call flips between shown and
        // hidden.
        if (forceOff)
            bGesturesOn = false;
        else
            bGesturesOn = !bGesturesOn;

        pointIMG.gameObject.SetActive(bGesturesOn);
        waveIMG.gameObject.SetActive(bGesturesOn);
        fistBumpIMG.gameObject.SetActive(bGesturesOn);
        shakeHandIMG.gameObject.SetActive(bGesturesOn);
        TurnIconOnOff(gestureIconIMG, bGesturesOn);
    }

    public void ToggleJoysticks()
    {
        bJoysticksOn = !bJoysticksOn;

        LeftJoystick.SetActive(bJoysticksOn);
        TurnIconOnOff(joystickIconIMG, bJoysticksOn);
        // The right stick and phone look are never shown together: the right stick appears only
        // when joysticks are on and phone look is off. The phone look button is shown only with
        // the joysticks.
        if (!bJoysticksOn)
            RightJoystick.SetActive(false);
        else
            RightJoystick.SetActive(!bLook);

        this.TogglePhoneLookButton.SetActive(bJoysticksOn);
    }

    public void ToggleCardboardView()
    {
        // Entering cardboard view clears any gesture and forces phone look on, with its icon,
        // label and global flag. It hides the right stick and the mobile panels and shows the
        // cardboard walking HUD before GlobalInputController forces cardboard mode.
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidGestures.DefaultPose();
        ResetGestureIcons();
        bLook = true;
        TurnIconOnOff(lookJoystickIMG, bLook);
        RightJoystick.SetActive(false);
        lookJoystickIMG.gameObject.GetComponentInChildren<TextMeshProUGUI>().text = "Phone Look On";
        bLook = true;

        GlobalInputController.Instance.IsPhoneLookEnabled = true;
        ToggleMobileGUI(true);

        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.walkingHUDCardboard.SetActive(true);

        GlobalInputController.Instance.ToggleForceCardboard(true);
    }

    public void ToggleCrosshair()
    {
        bCrosshairOn = !bCrosshairOn;
        GlobalInputController.Instance.IsCrosshairOn = bCrosshairOn;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.ToggleCrosshair();
        TurnIconOnOff(crosshairIMG, bCrosshairOn);
    }

    public void ToggleMap()
    {
        // The map flag flips only in rooms that allow a map; the icon is recoloured either way, so
        // in other rooms it shows the last known state.
        if (RoomLoader.Instance.AllowMap())
        {
            GlobalInputController.Instance.IsMobileMapOn = !GlobalInputController.Instance.IsMobileMapOn;
            bMapOn = GlobalInputController.Instance.IsMobileMapOn;
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.SetMapActive(bMapOn);
        }
        TurnIconOnOff(mapIMG, bMapOn);
    }

    public void ToggleThirdPersonCamera(bool forceOff = false)
    {
        // With forceOff the camera is disabled and the view set to first person. Otherwise the new
        // state is the opposite of whether the third-person camera is enabled now, so it follows
        // the camera rather than bThirdPersonOn.
        if (forceOff)
        {
            bThirdPersonOn = false;
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.thirdPersonCamera.enabled = false;
        }
        else
            bThirdPersonOn = !IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.thirdPersonCamera.enabled;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.ToggleFirstAndThirdPersonView(bThirdPersonOn);

        TurnIconOnOff(cameraIMG, bThirdPersonOn);
    }

    public void TeleportHome()
    {
        // In the meeting room the avatar is marked as seated and teleported out of its seat with
        // teleportHome set; anywhere else the lobby is loaded. Walking directions are re-enabled
        // in both cases.
        if (RoomLoader.Instance.currentRoom == RoomLoader.ROOMS.MEETING_ROOM)
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.teleportHome = true;
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat = true;
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "";
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.TeleportOutOfSeat();
        }
        else
        {
            RoomLoader.Instance.LoadNewRoom(RoomLoader.ROOMS.LOBBY);
        }

        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.EnableAllWakingDirections();
    }

    public void TurnIconOnOff(Image imgIn, bool on)
    {
        // A null image is ignored; otherwise it is coloured onColor (green) or offColor (white).
        if (null != imgIn)
        {
            if (on)
            {
                imgIn.color = onColor;
            }
            else
            {
                imgIn.color = offColor;
            }
        }
    }

    public void ToggleLookJoystick()
    {
        // Phone look can only be switched while joysticks are on, but the current bLook is pushed
        // to GlobalInputController in either case.
        if (bJoysticksOn)
        {
            bLook = !bLook;
            TurnIconOnOff(lookJoystickIMG, bLook);
            RightJoystick.SetActive(!bLook);
            lookJoystickIMG.gameObject.GetComponentInChildren<TextMeshProUGUI>().text = (bLook ? "Phone Look On" : "Phone Look Off");
        }

        GlobalInputController.Instance.IsPhoneLookEnabled = bLook;
    }

    public void ResetMapNodes()
    {
        // Each node gets resetFill set and, where it has one, its pressed image's fill cleared to
        // 0; a null or empty array does nothing.
        if (null != mapNodes && mapNodes.Length > 0)
        {
            for (int i = 0; i < mapNodes.Length; ++i)
            {
                mapNodes[i].resetFill = true;
                if (null != mapNodes[i].pressedImage)
                    mapNodes[i].pressedImage.fillAmount = 0;
            }
        }
    }

    public void ResetGestureIcons()
    {
        // Clears the active gesture directly rather than through UpdateIconColor, so it also works
        // when no icon is active, and whitens all four icons.
        activeGestureIMG = null;
        TurnIconOnOff(waveIMG, false);
        TurnIconOnOff(shakeHandIMG, false);
        TurnIconOnOff(pointIMG, false);
        TurnIconOnOff(fistBumpIMG, false);
    }

    public void ExecuteSaveButton()
    {
        // A second tap within 5 seconds calls SaveOrClearImages, colours the icon from
        // AssetLoader's saveImages flag and stops the disarm timer.
        if (bSaveButtonActive)
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "";
            AssetLoader.Instance.SaveOrClearImages();
            bSaveButtonActive = false;
            TurnIconOnOff(saveIMG, AssetLoader.Instance.saveImages);
            if (saveButtonCo != null)
            {
                StopCoroutine(saveButtonCo);
                saveButtonCo = null;
            }
        }
        else
        {
            bSaveButtonActive = true;
            if (saveButtonCo == null)
            {
                saveButtonCo = StartCoroutine(CancelSaveButtonCo());
            }
            // The warning depends on the current saveImages flag: off means the next tap saves, on
            // means it deletes.
            if (!AssetLoader.Instance.saveImages)
            {
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "Tapping Save again will always save the loaded Expo Hall";
            }
            else
            {
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "Tapping Save again will delete the loaded Expo Hall";
            }
        }
    }

    /// <summary>
    /// Disarms the Save button when no second tap comes within 5 seconds.
    /// </summary>
    IEnumerator CancelSaveButtonCo()
    {
        yield return new WaitForSeconds(5f);
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "";
        bSaveButtonActive = false;
        saveButtonCo = null;
    }

    /// <summary>
    /// Shows the panels and re-enables joystick input the same way ToggleMobileGUI(false) does.
    /// </summary>
    private void RestoreMobileUI()
    {
        if (null != LeftPanel && null != RightPanel)
        {
            LeftPanel.SetActive(true);
            RightPanel.SetActive(true);
            MobileJoystick mobJoystick = gameObject.GetComponent<MobileJoystick>();
            mobJoystick.enabled = true;
            LeftJoystick.GetComponent<Joystick>().RestSticks();
            RightJoystick.GetComponent<Joystick>().RestSticks();
        }
    }

    /// <summary>
    /// LookUI is optional here and in ShowLookUI; a null reference is ignored.
    /// </summary>
    public void HideLookUI()
    {
        if (null != LookUI)
        {
            LookUI.SetActive(false);
        }
    }

    public void ShowLookUI()
    {
        if (null != LookUI)
        {
            LookUI.SetActive(true);
        }
    }

    public void PushToTalk()
    {
        // The icon's colour is the push-to-talk state: onColor means transmitting, so a tap turns
        // transmission off, and any other colour turns it on.
        if (pushToTalkIMG.color == onColor)
        {
            TurnIconOnOff(pushToTalkIMG, false);
            VoiceManager.Instance.recorder.TransmitEnabled = false;
            pushToTalk_IsTalkingIMG.enabled = false;
        }
        else
        {
            TurnIconOnOff(pushToTalkIMG, true);
            VoiceManager.Instance.recorder.TransmitEnabled = true;
            // bHasTalked is never reset, so the volume reminder appears only the first time
            // transmission is enabled for this component.
            if (!bHasTalked)
            {
                bHasTalked = true;
                StartCoroutine(TalkNotification());
            }
        }
    }

    /// <summary>
    /// Shows the reminder for 10 seconds, then clears the notification text, including any other
    /// message set in the meantime.
    /// </summary>
    private IEnumerator TalkNotification()
    {
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "Reminder: Please make sure speaker volume is lowered while mic is active!";
        yield return new WaitForSeconds(10f);
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "";
    }
}
