using System.Collections.Generic;
using Passer.Humanoid;
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ConferenceGazeTests
{
    private static IXTELIXHumanoidManger Humanoids { get { return IXTELIXSingleton<IXTELIXHumanoidManger>.Instance; } }

    private static void Start()
    {
        HostScene.Start();
        IXTELIX_OvrInputUtility.isAutomatedWalking = false;
        IXTELIX_OvrInputUtility.hasKeyboardInputWalking = false;
        IXTELIX_OvrInputUtility.isHandButtonUIOnCooldown = false;
        IXTELIX_OvrInputUtility.isHandButtonUILocked = false;
        HostScene.Run();
    }

    private static GameObject Child(GameObject aParent, string aName, Vector3 aPosition = default(Vector3))
    {
        GameObject go = new GameObject(aName);
        go.transform.SetParent(aParent == null ? null : aParent.transform, false);
        go.transform.localPosition = aPosition;
        return go;
    }

    // A component added while its object is inactive, so Awake sees the fields set (as after a scene load); UI ones get a sized rect and image.
    private static T Make<T>(GameObject aParent, string aName, System.Action<T> aSetUp, bool aUi = true) where T : MonoBehaviour
    {
        GameObject go = Child(aParent, aName);
        go.SetActive(false);
        if (aUi)
        {
            go.AddComponent<RectTransform>().sizeDelta = new Vector2(40, 20);
            go.AddComponent<Image>();
        }
        T component = go.AddComponent<T>();
        aSetUp(component);
        go.SetActive(true);
        return component;
    }

    private static FloatingScreenActions FloatingScreen()
    {
        GameObject screen = Child(null, "FloatingScreen");
        FloatingScreenActions actions = screen.AddComponent<FloatingScreenActions>();
        actions.toggleScreenObj = Child(screen, "ScreenContent");
        return actions;
    }

    [Fact]
    public void GazeButtonsSendOnceFilledAndLookingAwayDrainsWithoutSending()
    {
        Start();
        FloatingScreenActions actions = FloatingScreen();
        CHWorldLookAtButton toggle = Make<CHWorldLookAtButton>(null, "ToggleScreenButton", aButton =>
        {
            aButton.targetName = "FloatingScreen";
            aButton.functionName = "ToggleScreen";
            aButton.fillRate = 0.5f;
        });

        HostScene.Run("send ToggleScreenButton OnPointerEnter");
        Assert.False(actions.toggleScreenObj.activeSelf);
        Assert.Equal(0f, toggle.pressedImage.fillAmount);

        Host.Execute("send ToggleScreenButton OnPointerEnter");
        Engine.Run(1f);
        Assert.InRange(toggle.pressedImage.fillAmount, 0.4f, 0.6f);
        HostScene.Run("send ToggleScreenButton OnPointerExit");
        Assert.Equal(0f, toggle.pressedImage.fillAmount);
        Assert.False(actions.toggleScreenObj.activeSelf);

        // A click sends at once; the 3D button grows while gazed at, then sends.
        toggle.GetComponent<UnityEngine.EventSystems.EventTrigger>().OnPointerDown(null);
        Assert.True(actions.toggleScreenObj.activeSelf);
        CHWorldLookAtButton3D delete = Make<CHWorldLookAtButton3D>(null, "DeleteButton3D", aButton =>
        {
            aButton.targetName = "FloatingScreen";
            aButton.functionName = "DeleteFloatingMenu";
            aButton.growSize = 1.2f;
            aButton.fillRate = 0.2f;
            aButton.highlightObjPrefab = Child(null, "Highlight");
        }, false);
        Host.Execute("send DeleteButton3D OnPointerEnter");
        Engine.Run(0.5f);
        Assert.InRange(delete.transform.localScale.x, 1.05f, 1.15f);
        Assert.NotNull(delete.transform.Find("Highlight(Clone)"));
        HostScene.Run();
        Assert.Null(HostScene.Find("FloatingScreen"));
        Assert.Equal(Vector3.one, delete.transform.localScale);
        Assert.Equal(0, delete.transform.childCount);
    }

    [Fact]
    public void DisabledOrDistantGazeButtonsIgnoreTheUserButTheExecutiveKeyClicks()
    {
        Start();
        FloatingScreenActions actions = FloatingScreen();
        CHWorldLookAtButton disabled = Make<CHWorldLookAtButton>(null, "DisabledButton", aButton =>
        {
            aButton.targetName = "FloatingScreen";
            aButton.functionName = "ToggleScreen";
            aButton.fillRate = 0.5f;
            aButton.inactiveColor = Color.gray;
        });
        CHWorldLookAtButton distant = Make<CHWorldLookAtButton>(null, "DistantButton", aButton =>
        {
            aButton.targetName = "FloatingScreen";
            aButton.functionName = "ToggleScreen";
            aButton.fillRate = 0.5f;
            aButton.maxActivationDistance = 3;
            aButton.transform.position = new Vector3(0, 1, 10);
        });
        disabled.SetActive(false);
        Assert.Equal(Color.gray, disabled.GetComponent<Image>().color);

        HostScene.Run("send DisabledButton OnPointerEnter", "send DistantButton OnPointerEnter");
        disabled.GetComponent<UnityEngine.EventSystems.EventTrigger>().OnPointerDown(null);
        distant.GetComponent<UnityEngine.EventSystems.EventTrigger>().OnPointerDown(null);
        Assert.True(actions.toggleScreenObj.activeSelf);
        Assert.Equal(0f, distant.pressedImage.fillAmount);

        Input.SetKey(KeyCode.LeftControl, true);
        disabled.GetComponent<UnityEngine.EventSystems.EventTrigger>().OnPointerDown(null);
        Input.SetKey(KeyCode.LeftControl, false);
        Assert.False(actions.toggleScreenObj.activeSelf);
    }

    [Fact]
    public void FloatingMenuLookAtButtonsZoomTheGazedScreen()
    {
        Start();
        GameObject managerObject = Child(null, "FloatingMenuManager");
        managerObject.SetActive(false);
        GameObject container = Child(managerObject, "FloatingMenuContainer");
        container.SetActive(false);
        FloatingMenuManager manager = managerObject.AddComponent<FloatingMenuManager>();
        LookAtButton zoomIn = Make<LookAtButton>(container, "ScreenZoomIn", aButton =>
        {
            aButton.functionName = "ZoomIn";
            aButton.bSendSingleMessage = true;
            aButton.resetFill = true;
        });
        managerObject.SetActive(true);
        manager.targetScreen = Child(null, "Screen").transform;
        manager.floatingMenuAnchorPoint = Child(null, "Anchor").transform;

        HostScene.Run("send FloatingMenuManager LaunchFloatingMenu", "send ScreenZoomIn OnPointerEnter");
        Assert.Same(managerObject, zoomIn.target);
        Assert.Equal(1.01f, manager.targetScreen.localScale.x, 3);

        // Looking away half way drains the fill: no zoom.
        Host.Execute("send ScreenZoomIn OnPointerEnter");
        Engine.Run(0.5f);
        HostScene.Run("send ScreenZoomIn OnPointerExit");
        Assert.Equal(1.01f, manager.targetScreen.localScale.x, 3);
    }

    [Fact]
    public void GazeAndFingerKeysTypeIntoTheKeyboardField()
    {
        Start();
        HandButtonUI addAccount = Make<HandButtonUI>(null, "AddAccountButton", aButton => aButton.bSendString = true);
        GameObject keyboard = Child(null, "Keyboard");
        keyboard.SetActive(false);
        KeyboardManager manager = keyboard.AddComponent<KeyboardManager>();
        manager.addAccountButton = addAccount;
        manager.ifTextBox = Child(keyboard, "TextBox").AddComponent<InputField>();
        manager.ifTextBox.text = "Crane";
        keyboard.SetActive(true);
        foreach (string letter in new[] { "C", "o" })
        {
            Make<LookAtKeyboard>(keyboard, letter, aKey =>
            {
                aKey.targetName = "Keyboard";
                aKey.functionName = "AddCharacter";
                aKey.bSendSingleMessage = true;
            });
        }
        Make<LookAtKeyboard>(keyboard, "BackSpace", aKey =>
        {
            aKey.targetName = "Keyboard";
            aKey.functionName = "BackSpace";
            aKey.bSendSingleMessage = true;
        });

        HostScene.Run("send C OnPointerEnter", "send C OnPointerExit", "send o OnPointerEnter");
        Assert.Equal("Craneo", manager.ifTextBox.text);
        HostScene.Run("send BackSpace OnPointerEnter", "send C OnPointerEnter");
        Assert.Equal("CraneC", manager.ifTextBox.text);

        // A finger pushes into the key's action zone and is drawn back out of its proximity zone.
        GameObject finger = Child(Child(null, "Default_simple|Finger-2-3_R"), "FingerTip");
        finger.AddComponent<SphereCollider>();
        HandKeyboardButton key = Make<HandKeyboardButton>(keyboard, "KeyX", aKey =>
        {
            aKey.targetName = "Keyboard";
            aKey.functionName = "AddCharacter";
            aKey.keyboardCharacter = Child(aKey.gameObject, "Label").AddComponent<TextMeshProUGUI>();
            aKey.keyboardCharacter.text = "x";
            aKey._proximityZone = Zone(aKey.gameObject, "KeyXProximity", HandButtonTriggerZone.TriggerZone.PROXIMITY);
            aKey._actionZone = Zone(aKey.gameObject, "KeyXAction", HandButtonTriggerZone.TriggerZone.ACTION);
        });
        HostScene.Run("trigger KeyXProximity OnTriggerEnter FingerTip", "trigger KeyXAction OnTriggerEnter FingerTip",
            "trigger KeyXAction OnTriggerExit FingerTip", "trigger KeyXProximity OnTriggerExit FingerTip");
        Assert.Equal("CraneCx", manager.ifTextBox.text);
        Assert.Equal("CraneCx", addAccount.stringValue);
        Assert.Equal(new Vector3(40, 20, 0.1f), key._actionZone.GetComponent<BoxCollider>().size);

        // Backspace on an empty field leaves it empty.
        HostScene.Run("send Keyboard Clear", "send Keyboard BackSpace");
        Assert.Equal("", manager.ifTextBox.text);
    }

    private static GameObject Zone(GameObject aButton, string aName, HandButtonTriggerZone.TriggerZone aZone)
    {
        GameObject zone = Child(aButton, aName);
        zone.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.1f);
        zone.AddComponent<HandButtonTriggerZone>().triggerZone = aZone;
        return zone;
    }

    [Fact]
    public void HandButtonSendsOnWithdrawalThenCoolsDownAndTheLockHoldsIt()
    {
        Start();
        GameObject finger = Child(Child(null, "Default_simple|Finger-2-3_L"), "FingerTip");
        finger.AddComponent<SphereCollider>();
        FloatingScreenActions actions = FloatingScreen();
        HandButtonUI first = HandButton("Toggle1");
        HandButton("Toggle2");
        string[] press1 = Press("Toggle1");
        string[] press2 = Press("Toggle2");

        HostScene.Run(press1[0], press1[1]);
        Assert.Equal(new Color(0.24f, 0.72f, 0.98f, 1f), first.GetComponent<Image>().color);
        Assert.True(actions.toggleScreenObj.activeSelf);
        HostScene.Run(press1[2], press1[3], press2[0], press2[1], press2[2], press2[3]);
        Assert.False(actions.toggleScreenObj.activeSelf);
        Assert.Equal(Color.white, first.GetComponent<Image>().color);

        IXTELIX_OvrInputUtility.isHandButtonUILocked = true;
        HostScene.Run(press2);
        Assert.False(actions.toggleScreenObj.activeSelf);
        IXTELIX_OvrInputUtility.isHandButtonUILocked = false;
        HostScene.Run(press2);
        Assert.True(actions.toggleScreenObj.activeSelf);
    }

    private static HandButtonUI HandButton(string aName)
    {
        return Make<HandButtonUI>(null, aName, aButton =>
        {
            typeof(HandButtonUI).GetField("_image", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(aButton, aButton.GetComponent<Image>());
            aButton.targetName = "FloatingScreen";
            aButton.functionName = "ToggleScreen";
            aButton._proximityZone = Zone(aButton.gameObject, aName + "Proximity", HandButtonTriggerZone.TriggerZone.PROXIMITY);
            aButton._actionZone = Zone(aButton.gameObject, aName + "Action", HandButtonTriggerZone.TriggerZone.ACTION);
        });
    }

    private static string[] Press(string aName)
    {
        return new[] { "trigger " + aName + "Proximity OnTriggerEnter FingerTip", "trigger " + aName + "Action OnTriggerEnter FingerTip",
            "trigger " + aName + "Action OnTriggerExit FingerTip", "trigger " + aName + "Proximity OnTriggerExit FingerTip" };
    }

    [Fact]
    public void WalkTowardPointHidesAfterAShortGazeAndAnEarlyExitCancels()
    {
        Start();
        WalkTowardPoint point = Child(null, "WalkPoint").AddComponent<WalkTowardPoint>();
        point.gameObject.AddComponent<MeshRenderer>();
        point.gameObject.AddComponent<BoxCollider>();
        List<WalkTowardPoint> entered = new List<WalkTowardPoint>();
        point.onEnter.AddListener(entered.Add);

        Host.Execute("send WalkPoint OnCursorEnter");
        HostScene.Run("send WalkPoint OnCursorExit");
        Assert.Empty(entered);
        Assert.True(point.GetComponent<MeshRenderer>().enabled);

        HostScene.Run("send WalkPoint OnCursorEnter");
        Assert.Same(point, Assert.Single(entered));
        Assert.False(point.GetComponent<MeshRenderer>().enabled);
        Assert.False(point.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void MagnifierShowsWhileHeldAndFollowsTheDragOverTheTaggedSurface()
    {
        Start();
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        GameObject poster = Child(null, "Poster", ray.GetPoint(5));
        poster.tag = "Magnify";
        poster.AddComponent<BoxCollider>().size = new Vector3(4, 4, 0.1f);
        poster.SetActive(false);
        Magnifier magnifier = poster.AddComponent<Magnifier>();
        magnifier.magnifyingContainer = Child(null, "MagnifyingContainer");
        Child(magnifier.magnifyingContainer, "RenderQuad");
        magnifier.magnifyingContainer.SetActive(false);
        poster.SetActive(true);
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);

        HostScene.Run("send Poster OnMouseDown", "send Poster OnMouseDrag");
        Assert.True(magnifier.magnifyingContainer.activeSelf);
        Vector3 quad = magnifier.magnifyingContainer.transform.GetChild(0).position;
        Assert.InRange(Vector3.Distance(ray.GetPoint(5), quad), 0f, 0.2f);
        HostScene.Run("send Poster OnMouseUp");
        Assert.False(magnifier.magnifyingContainer.activeSelf);
    }

    [Fact]
    public void OculusCheckPromptsUntilTheCameraIsCentredThenGoesToCompanyLogin()
    {
        Start();
        // The headset's centre eye: the viewer's orbit camera stands still.
        Camera.main.GetComponent<TdlpCamera>().enabled = false;
        Transform eye = Camera.main.transform;
        eye.localPosition = new Vector3(0.1f, eye.localPosition.y, eye.localPosition.z);
        GameObject box = Child(null, "LoadingBox");
        OculusCenteredCheck check = Make<OculusCenteredCheck>(box, "CenterCheck", aCheck =>
        {
            aCheck.parentContainer = box.transform;
            aCheck.warningText = Child(aCheck.gameObject, "Warning").AddComponent<Text>();
        }, false);

        HostScene.Run("wait 0.5");
        Assert.Equal("Please hold Oculus button to recenter camera", check.warningText.text);
        Assert.Equal(eye.position.y, box.transform.position.y, 3);
        Assert.Equal(GameStateManager.GameState.START_GAME, IXTELIXSingleton<GameStateManager>.Instance.currentGameState);

        eye.localPosition = new Vector3(0.05f, eye.localPosition.y, eye.localPosition.z);
        HostScene.Run("wait 0.1");
        Assert.Equal(GameStateManager.GameState.COMPANY_LOGIN, IXTELIXSingleton<GameStateManager>.Instance.currentGameState);
    }

    [Fact]
    public void HandGesturesFollowTheDetectedPoseAndTheJoystickLimitsThem()
    {
        Start();
        GameObject hand = HostScene.Find("RightHandTarget");
        IXTELIXHumanoidGestures gestures = hand.GetComponent<IXTELIXHumanoidGestures>();
        PoseMixer mixer = hand.GetComponent<HandTarget>().poseMixer;
        List<MixedPose> poses = new List<MixedPose>(mixer.mixedPoses);

        string output = HostScene.Run("send MobileHUD Point");
        Assert.Equal(IXTELIXHumanoidGestures.HandState.POINTING, gestures.currentHandState);
        Assert.Contains("Current Pose = POINTING", output);
        HostScene.Run("send MobileHUD FistBump");
        Assert.Equal(IXTELIXHumanoidGestures.HandState.HAND_CLOSED, gestures.currentHandState);

        HostScene.Run("send RightHandTarget SetRightHandJoystickActive");
        Assert.Equal(new[] { poses[0], poses[1] }, mixer.mixedPoses);
        HostScene.Run("send RightHandTarget SetRightHandJoystickActive");
        Assert.Equal(new[] { poses[0], poses[1], poses[2] }, mixer.mixedPoses);
    }

    // C9: in the practice room, the cardboard HUD's forward button walks while held; the debug label turns and walks the
    // humanoid by controller, shows the pressed button and, clicked, seats the humanoid at its target.
    [Fact]
    public void CardboardButtonsAndTheDebuggerWalkTurnAndSeatTheHumanoid()
    {
        Start();
        HostScene.Run("send LogInOnPC AutoSignIn", "wait 3", "send PRACTICE_ROOM_Door EnterRoom", "wait 3");
        HostScene.Run("send MobileHUD ToggleCardboardView");
        Transform humanoid = Humanoids.GetHumanoid().transform;
        float z = humanoid.position.z;
        Host.Execute("send CardboardForward ButtonPress");
        HostScene.Run("wait 2", "send CardboardForward ButtonRelease", "wait 1");
        Assert.InRange(humanoid.position.z - z, 3f, 3.2f);

        // 60 degrees a second while the axis is held: the half second and the frames each line runs.
        HostScene.Run("axis Horizontal 1", "wait 0.5", "axis Horizontal 0");
        Assert.InRange(humanoid.eulerAngles.y, 33f, 35f);
        Vector3 start = humanoid.position;
        Input.SetButton("A", true);
        Engine.Run(1f);
        Input.SetButton("A", false);
        Input.SetButton("B", true);
        Engine.Step(0.02f);
        Input.SetButton("B", false);
        HostScene.Run("wait 1", "key Joystick1Button3 0.1");
        Assert.InRange(Vector3.Distance(start, humanoid.position), 1.45f, 1.6f);
        Assert.Equal("joystick 1 button 3", HostScene.Find("DebugLabel").GetComponent<TextMeshProUGUI>().text);

        HostScene.Run("click DebugLabel");
        Assert.Equal(HostScene.Find("DebugLabel/Target").transform.position, humanoid.position);
        Assert.True(Humanoids.humanoidBehaviours.isInSeat);
    }

    // A player as the IXTELIXPlayer prefab holds it; a view ID of another actor (2001) makes it a remote player.
    private static PunPlayer Player(string aName, int aViewID)
    {
        GameObject player = new GameObject(aName);
        player.SetActive(false);
        player.AddComponent<Rigidbody>();
        player.AddComponent<SphereCollider>();
        player.AddComponent<AudioSource>();
        player.AddComponent<PhotonView>().ViewID = aViewID;
        PointersController pointers = player.AddComponent<PointersController>();
        pointers.muteIcon = Child(player, "MuteIcon");
        pointers.boothMuteIcon = Child(player, "BoothMuteIcon");
        PunPlayer punPlayer = player.AddComponent<PunPlayer>();
        punPlayer.pointersController = pointers;
        punPlayer.centerCollider = Child(player, "IXTELIXPlayerCenterCollider").transform;
        punPlayer.centerCollider.gameObject.AddComponent<SphereCollider>();
        punPlayer.globalSpeakingTextObj = Child(player, "GlobalSpeakingText");
        punPlayer.globalSpeakingIndicator = Child(player, "GlobalSpeakingIndicator");
        punPlayer.globalSpeakingIndicator.SetActive(false);
        player.SetActive(true);
        return punPlayer;
    }

    [Fact]
    public void NearbyRemotePlayersShowMuteIconsByVoiceGroupAndShiftClickMutesAll()
    {
        Start();
        PunPlayer local = Player("LocalPlayer", 1001);
        PunPlayer remote = Player("RemotePlayer", 2001);
        PointersController pointers = remote.pointersController;
        Assert.Equal("IXTELIXPlayer (Remote)", remote.name);
        Assert.Null(local.pointersController);

        local.SendMessage("OnTriggerEnter", remote.GetComponent<Collider>());
        Assert.False(pointers.muteIcon.activeSelf);
        Assert.False(pointers.boothMuteIcon.activeSelf);

        // The local player walks into a booth's voice zone: the nearby remote is no longer heard.
        InterestGroupTrigger zone = Child(null, "BoothAudioZone").AddComponent<InterestGroupTrigger>();
        zone.Init(105, true);
        HostScene.Run("trigger BoothAudioZone OnTriggerEnter IXTELIXPlayerCenterCollider");
        Assert.True(pointers.muteIcon.activeSelf);
        remote.UpdateInterestGroup(105, true);
        local.GetComponent<ProximityInterestGroupTrigger>().CheckInterestGroupChange();
        Assert.False(pointers.muteIcon.activeSelf);
        local.SendMessage("OnTriggerExit", remote.GetComponent<Collider>());
        Assert.True(pointers.boothMuteIcon.activeSelf);
        Assert.Empty(local.GetComponent<ProximityInterestGroupTrigger>().humanoidsNearby);

        // Shift-click on the remote player puts it in the all-hear group 0, and again back.
        PunPlayerInteraction interaction = Make<PunPlayerInteraction>(remote.gameObject, "Interaction", aInteraction =>
        {
            aInteraction.punPlayer = remote;
            aInteraction.gameObject.AddComponent<CapsuleCollider>().enabled = false;
        }, false);
        HostScene.Run("wait 1.1", "send Interaction OnMouseDown");
        Assert.True(interaction.GetComponent<CapsuleCollider>().enabled);
        Assert.Equal(105, remote.interestGroupID);
        Input.SetKey(KeyCode.LeftShift, true);
        string output = HostScene.Run("send Interaction OnMouseDown");
        Assert.Equal(0, remote.interestGroupID);
        Assert.True(remote.globalSpeakingIndicator.activeSelf);
        Assert.Contains("Override Player Interest Goup: 0", output);
        HostScene.Run("send Interaction OnMouseDown");
        Input.SetKey(KeyCode.LeftShift, false);
        Assert.Equal(105, remote.interestGroupID);
        Assert.False(remote.globalSpeakingIndicator.activeSelf);

        // Another client's announcer turns this remote voice from 3D to 2D.
        Assert.Equal(1f, remote.GetComponent<AudioSource>().spatialBlend);
        remote.photonView.RPC("RpcUpdateAudioSource", RpcTarget.All, false);
        Assert.Equal(0f, remote.GetComponent<AudioSource>().spatialBlend);
    }

    [Fact]
    public void MeetingRoomSeatsTheArrivingUserInTheFirstFreeAisleChair()
    {
        Start();
        foreach (string line in new[] { "send LogInOnPC AutoSignIn", "wait 3", "send MEETING_ROOM_Door EnterRoom", "wait 2" })
        {
            Host.Execute(line);
        }
        MeetingRoomLoader loader = Object.FindObjectOfType<MeetingRoomLoader>();
        Assert.Equal(30, loader.chairs.Count);

        // A player already sits in the first aisle chair when the room's start seats the arriving user.
        HostScene.Run("trigger Jobsite/Meeting_Room(Clone)/Meeting_Chair015/Anchor OnTriggerEnter IXTELIXPlayerCenterCollider", "wait 6");
        Assert.True(loader.chairs[14].isOccupied);
        Assert.True(loader.chairs[13].isOccupied);
        Assert.Equal(loader.chairs[13].transform.GetChild(0).position, Humanoids.GetHumanoid().transform.position);
        Assert.True(Humanoids.humanoidBehaviours.isInMeetingRoomSeat);
        Assert.Equal("", Humanoids.fpcNotifications.text);
    }
}
