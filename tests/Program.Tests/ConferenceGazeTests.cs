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

    // Signs in and goes through the lobby's door into the practice room, whose gaze parts stand around the spawn point; the
    // idle time at the end waits out the room's loading screen, after which the humanoid walks again.
    private static void EnterPracticeRoom()
    {
        HostScene.Run("send LogInOnPC AutoSignIn", "wait 3", "send PRACTICE_ROOM_Door EnterRoom", "wait 3");
    }

    // A finger press on a hand button: into its proximity and action zones, then back out of both.
    private static string[] Press(string aButton)
    {
        return new[] { "trigger " + aButton + "/Proximity OnTriggerEnter FingerTip", "trigger " + aButton + "/Action OnTriggerEnter FingerTip",
            "trigger " + aButton + "/Action OnTriggerExit FingerTip", "trigger " + aButton + "/Proximity OnTriggerExit FingerTip" };
    }

    [Fact]
    public void GazeButtonsSendOnceFilledAndLookingAwayDrainsWithoutSending()
    {
        Start();
        EnterPracticeRoom();
        HostScene.Run("key W 1");
        GameObject content = HostScene.Find("FloatingScreen").GetComponent<FloatingScreenActions>().toggleScreenObj;
        Image fill = HostScene.Find("FloatingScreen/ToggleScreenButton").GetComponent<CHWorldLookAtButton>().pressedImage;

        // The head turned to the floating screen's toggle fills it; turned away, the fill drains without sending.
        Host.Execute("key D 1.5");
        Host.Execute("wait 1");
        Assert.InRange(fill.fillAmount, 0.4f, 0.8f);
        HostScene.Run("key A 1.5");
        Assert.Equal(0f, fill.fillAmount);
        Assert.False(content.activeSelf);
        HostScene.Run("key D 1.5");
        Assert.True(content.activeSelf);
        Assert.Equal(0f, fill.fillAmount);

        // The walk point across the aisle grows and shows its highlight while looked at, then the humanoid walks up to it.
        Transform point = HostScene.Find("WalkPoint").transform;
        Host.Execute("key A 3");
        Host.Execute("wait 0.5");
        Assert.InRange(point.localScale.x, 1.05f, 1.15f);
        Assert.NotNull(point.Find("GazeHighlight(Clone)"));
        HostScene.Run();
        Assert.Equal(Vector3.one, point.localScale);
        Assert.Equal(0, point.childCount);
        Assert.InRange(Humanoids.GetHumanoid().transform.position.x, -3.2f, -2.8f);

        // A click on the screen's 3D delete button sends at once.
        HostScene.Run("click FloatingScreen/DeleteButton3D");
        Assert.Null(HostScene.Find("FloatingScreen"));
    }

    [Fact]
    public void DisabledOrDistantGazeButtonsIgnoreTheUserButTheExecutiveKeyClicks()
    {
        Start();
        CHWorldLookAtButton toggle = HostScene.Find("HostLogin/HostLoginKeyboard").GetComponent<CHWorldLookAtButton>();
        GameObject keyboard = toggle.GetComponent<IXTELIXSetActiveInactive>().objToToggle;

        // The sign-in keyboard's toggle shows it and turns itself off, so a second click leaves the keyboard up.
        HostScene.Run("click HostLogin/HostLoginKeyboard", "click HostLogin/HostLoginKeyboard");
        Assert.True(keyboard.activeSelf);
        Assert.Equal(Color.gray, toggle.GetComponent<Image>().color);
        HostScene.Run(HostScene.MouseOver(toggle.transform.position), "key LeftControl+Mouse0 0.1");
        Assert.False(keyboard.activeSelf);
        Assert.Equal(Color.white, toggle.GetComponent<Image>().color);

        // The floating screen's toggle acts within 3 m only: not from the practice room's door, but a few steps on.
        EnterPracticeRoom();
        HostScene.Run("click FloatingScreen/ToggleScreenButton");
        GameObject content = HostScene.Find("FloatingScreen").GetComponent<FloatingScreenActions>().toggleScreenObj;
        Assert.False(content.activeSelf);
        HostScene.Run("key W 1", "click FloatingScreen/ToggleScreenButton");
        Assert.True(content.activeSelf);
    }

    [Fact]
    public void FloatingMenuLookAtButtonsZoomTheGazedScreen()
    {
        Start();
        EnterPracticeRoom();
        HostScene.Run("point FloatingScreen/Screen", "point FloatingScreen/Screen/MenuLauncher", "wait 1.5", "point ZoomInButton");
        Transform screen = HostScene.Find("FloatingScreen/Screen").transform;
        Assert.Equal(1.01f, screen.localScale.x, 3);

        // Looking away half way drains the fill: no zoom.
        Host.Execute("point");
        Host.Execute("point ZoomInButton");
        Host.Execute("wait 0.5");
        HostScene.Run("point");
        Assert.Equal(1.01f, screen.localScale.x, 3);
    }

    [Fact]
    public void GazeAndFingerKeysTypeIntoTheKeyboardField()
    {
        Start();
        List<string> lines = new List<string> { "click HostLogin/HostLoginKeyboard" };
        foreach (char letter in "CRAN")
        {
            string key = "HostLogin/Keyboard/" + letter;
            lines.AddRange(new[] { "point " + key, "wait 1.2", "point" });
        }
        lines.AddRange(Press("HostLogin/Keyboard/E"));
        HostScene.Run(lines.ToArray());
        InputField field = HostScene.Find("HostLogin/Keyboard/KeyboardField").GetComponent<InputField>();
        Assert.Equal("CRANE", field.text);

        // The add button sends the typed name: it is a saved account, and the keyboard goes away.
        HostScene.Run(Press("HostLogin/Keyboard/AddAccountButton"));
        Assert.NotNull(HostScene.Find("HostLogin/HostLoginButtons/CRANE"));
        Assert.False(field.gameObject.activeInHierarchy);
    }

    [Fact]
    public void HandButtonSendsOnWithdrawalThenCoolsDownAndTheLockHoldsIt()
    {
        Start();
        HostScene.Run("type HostLoginNameField CraneCrew", "type HostLoginNameField RiggingTeam");
        string[] first = Press("HostLogin/HostLoginButtons/CraneCrew");
        string[] second = Press("HostLogin/HostLoginButtons/RiggingTeam");
        Image image = HostScene.Find("HostLogin/HostLoginButtons/CraneCrew").GetComponent<Image>();
        DoNotDestroyData data = IXTELIXSingleton<DoNotDestroyData>.Instance;

        // The finger in the action zone lights the button; drawn back out of the proximity zone, it selects the account.
        Host.Execute(first[0]);
        Host.Execute(first[1]);
        Assert.Equal(new Color(0.24f, 0.72f, 0.98f, 1f), image.color);
        Host.Execute(first[2]);
        Host.Execute(first[3]);
        Assert.Equal("CraneCrew", data.RoomName);
        Assert.Equal(Color.white, image.color);

        // Straight after, the cool-down holds the next button; later the lock does, until it is let go.
        HostScene.Run(second);
        Assert.Equal("CraneCrew", data.RoomName);
        IXTELIX_OvrInputUtility.isHandButtonUILocked = true;
        HostScene.Run(second);
        Assert.Equal("CraneCrew", data.RoomName);
        IXTELIX_OvrInputUtility.isHandButtonUILocked = false;
        HostScene.Run(second);
        Assert.Equal("RiggingTeam", data.RoomName);
    }

    [Fact]
    public void WalkTowardPointHidesAfterAShortGazeAndAnEarlyExitCancels()
    {
        Start();
        EnterPracticeRoom();
        GameObject point = HostScene.Find("WalkPoint");

        Host.Execute("send WalkPoint OnCursorEnter");
        HostScene.Run("send WalkPoint OnCursorExit");
        Assert.True(point.GetComponent<MeshRenderer>().enabled);

        HostScene.Run("send WalkPoint OnCursorEnter");
        Assert.False(point.GetComponent<MeshRenderer>().enabled);
        Assert.False(point.GetComponent<Collider>().enabled);
    }

    [Fact]
    public void MagnifierShowsWhileHeldAndFollowsTheDragOverTheTaggedSurface()
    {
        Start();
        EnterPracticeRoom();
        Transform poster = HostScene.Find("MagnifierPoster").transform;
        GameObject container = poster.GetComponent<Magnifier>().magnifyingContainer;
        Transform quad = container.transform.GetChild(0);

        // Pressed and dragged over the poster (off the head's line), the view follows the pointer and goes on release.
        Vector3 spot = poster.position + new Vector3(0.5f, -0.5f, -0.05f);
        HostScene.Run(HostScene.MouseOver(spot), "key Mouse0 0.3");
        Assert.InRange(Vector3.Distance(spot + Vector3.back * 0.01f, quad.position), 0f, 0.1f);
        Assert.False(container.activeSelf);

        // The head turned to the poster shows the view where the look meets it, until the head turns away.
        Host.Execute("key A 0.75");
        Assert.True(container.activeSelf);
        Assert.InRange(quad.position.x, -2.7f, -2.3f);
        HostScene.Run("key D 0.75");
        Assert.False(container.activeSelf);
    }

    [Fact]
    public void OculusCheckPromptsUntilTheCameraIsCentredThenGoesToCompanyLogin()
    {
        // The loading box's check watches the main camera, here the viewer's: its left view is off centre, its front view centred.
        HostScene.Start();
        HostScene.Run("pick ViewModeDropdown 4");
        Transform box = HostScene.Find("LoadingBox").transform;
        Assert.Equal("Please hold Oculus button to recenter camera", box.Find("CenterCheck/Warning").GetComponent<Text>().text);
        Assert.InRange(box.position.y, 4f, 19f);
        Assert.Equal(GameStateManager.GameState.START_GAME, IXTELIXSingleton<GameStateManager>.Instance.currentGameState);

        HostScene.Run("pick ViewModeDropdown 2");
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

        string output = HostScene.Run("click PointIMG");
        Assert.Equal(IXTELIXHumanoidGestures.HandState.POINTING, gestures.currentHandState);
        Assert.Contains("Current Pose = POINTING", output);
        HostScene.Run("click FistBumpIMG");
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
        HostScene.Run("click CardboardForward 2", "wait 1");
        Assert.InRange(humanoid.position.z - z, 3f, 3.2f);

        // 60 degrees a second while the axis is held: the half second and the frames each line runs.
        HostScene.Run("axis Horizontal 1", "wait 0.5", "axis Horizontal 0");
        Assert.InRange(humanoid.eulerAngles.y, 33f, 35f);
        Vector3 start = humanoid.position;
        HostScene.Run("button A 1", "button B", "wait 1", "key Joystick1Button3 0.1");
        Assert.InRange(Vector3.Distance(start, humanoid.position), 1.45f, 1.6f);
        Assert.Equal("joystick 1 button 3", HostScene.Find("DebugLabel").GetComponent<TextMeshProUGUI>().text);

        HostScene.Run("click DebugLabel");
        Assert.Equal(HostScene.Find("DebugLabel/Target").transform.position, humanoid.position);
        Assert.True(Humanoids.humanoidBehaviours.isInSeat);
    }

    [Fact]
    public void NearbyRemotePlayersShowMuteIconsByVoiceGroupAndShiftClickMutesAll()
    {
        Start();
        HostScene.Run("send LogInOnPC AutoSignIn", "wait 3", "send EXPO_HALL_Door EnterRoom", "wait 3");
        // Another attendee's player arrives 4 m ahead (the Photon stand-in plays the other client).
        HostScene.Run("other IXTELIXPlayer 0 1.7 4", "wait 1.1", "trigger IXTELIXPlayer (Local) OnTriggerEnter IXTELIXPlayer (Remote)");
        PunPlayer remote = HostScene.Find("IXTELIXPlayer (Remote)").GetComponent<PunPlayer>();
        PointersController pointers = remote.pointersController;
        Assert.Equal("IXTELIXPlayer (Remote)", remote.name);
        Assert.False(pointers.muteIcon.activeSelf);
        Assert.False(pointers.boothMuteIcon.activeSelf);

        // The local player walks into a booth's voice zone: the nearby remote is no longer heard, until it follows.
        string zone = "trigger Booth1/BoothAudioZone(Clone)/AudioZone OnTriggerEnter ";
        HostScene.Run(zone + "IXTELIXPlayer (Local)/IXTELIXPlayerCenterCollider");
        Assert.True(pointers.muteIcon.activeSelf);
        HostScene.Run(zone + "IXTELIXPlayer (Remote)/IXTELIXPlayerCenterCollider");
        Assert.False(pointers.muteIcon.activeSelf);
        HostScene.Run("trigger IXTELIXPlayer (Local) OnTriggerExit IXTELIXPlayer (Remote)");
        Assert.True(pointers.boothMuteIcon.activeSelf);

        // Shift-click on the remote player puts it in the all-hear group 0, and again back.
        string output = HostScene.Run("mouse 960 300", "key LeftShift+Mouse0 0.1");
        Assert.Equal(0, remote.interestGroupID);
        Assert.True(remote.globalSpeakingIndicator.activeSelf);
        Assert.Contains("Override Player Interest Goup: 0", output);
        HostScene.Run("key LeftShift+Mouse0 0.1");
        Assert.Equal(101, remote.interestGroupID);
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
