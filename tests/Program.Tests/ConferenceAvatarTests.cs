/*
 * Plays the avatar and conference scenes through the host: choosing an avatar, signing in, walking
 * with keys and entering rooms through door messages. It then checks the humanoid, seats, voice
 * groups, videos, pamphlets, schedule, sponsor links and the floating menu. Most tests sign in
 * with AutoSignIn and wait 3 s, and each room change gets another wait before anything is checked.
 * The walking flags on IXTELIX_OvrInputUtility are static, so Start clears them after the scene
 * starts. The output of HostScene.Run is searched for posted paths such as boothvisit and swagbag.
 */
using System.Collections.Generic;
using Passer;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class ConferenceAvatarTests
{
    /// <summary>
    /// Read through the singleton on each access rather than held in a field.
    /// </summary>
    private static IXTELIXHumanoidManger Humanoids { get { return IXTELIXSingleton<IXTELIXHumanoidManger>.Instance; } }

    /// <summary>
    /// The humanoid's transform, whose position and yaw the walking tests measure.
    /// </summary>
    private static Transform Humanoid { get { return Humanoids.GetHumanoid().transform; } }

    private const string SIGN_IN = "send LogInOnPC AutoSignIn";
    private const string LOBBY = "Jobsite/Lobby(Clone)/";

    private static void Start()
    {
        HostScene.Start();
        // Static walking flags left set by an earlier test could otherwise keep the humanoid
        // moving on its own.
        IXTELIX_OvrInputUtility.isAutomatedWalking = false;
        IXTELIX_OvrInputUtility.hasKeyboardInputWalking = false;
    }

    // Signs in and walks through the lobby's door into the expo hall, then runs the lines there.
    private static string ExpoHall(params string[] aLines)
    {
        Start();
        HostScene.Run("send LogInOnPC AutoSignIn", "wait 3", "send EXPO_HALL_Door EnterRoom", "wait 3");
        // The returned output covers only aLines, not the sign-in and the door.
        return HostScene.Run(aLines);
    }

    [Fact]
    public void AvatarFemaleModelAndSkinOptionAreShownAndKeptInPlayerPrefs()
    {
        Start();
        // A hair colour set while the avatar is still male is kept under the male hair key.
        HostScene.Run("send IXTELIX SetHairColor Hair_Brown", "click Female3ButtonImage", "click SetSkinColorOption3");

        // Female 3 replaces the male avatar and its panels and shows the matching hair panel. Skin
        // option 3 points at the female 3 skin mesh.
        AvatarOptionsHandler handler = HostScene.Find("AvatarOptions").GetComponent<AvatarOptionsHandler>();
        Assert.True(handler.Female3Model.activeSelf);
        Assert.False(handler.MaleAvatar.activeSelf);
        Assert.False(handler.MalePanels[0].activeSelf);
        Assert.True(handler.Female003HairPanel.activeSelf);
        Assert.Same(handler.F3SkinMesh, handler.FemaleSkinOptions[2].GetComponent<IXTELIXAvatarTypeMessenger>().meshRenderer);
        // Gender is stored as 3, and the skin choice goes both to PlayerPrefs and to
        // DoNotDestroyData.
        Assert.Equal(3, PlayerPrefs.GetInt("GenderPrefKey"));
        Assert.Equal("female003_skin_type3", PlayerPrefs.GetString("FemaleSkinColorPrefKey"));
        Assert.Equal("female003_skin_type3", IXTELIXSingleton<DoNotDestroyData>.Instance.FemaleSkinColor);

        // The next start (same persistentDataPath) reads the kept gender and hair colour back.
        Engine.Reset();
        Host.Start();
        Assert.True(HostScene.Find("AvatarOptions/Female3Model").activeSelf);
        Assert.Equal(3, IXTELIXSingleton<DoNotDestroyData>.Instance.Gender);
        Assert.Equal("Hair_Brown", IXTELIXSingleton<DoNotDestroyData>.Instance.HairColor);
    }

    [Fact]
    public void HumanoidGenderWearsTheChosenFemaleModel()
    {
        Start();
        // Female2 is index 1 of femaleModels. After sign-in, one second of W carries the spawned
        // avatar, parented under the humanoid, to z 1.5.
        HostScene.Run("click Female2ButtonImage", SIGN_IN, "wait 3", "key W 1");

        HumanoidGender gender = Object.FindObjectOfType<HumanoidGender>();
        Assert.Same(gender.femaleModels[1], Humanoids.humanoidControl.remoteAvatar);
        Assert.Equal("female002(Clone)", Humanoids.avatar.name);
        Assert.Same(Humanoid, Humanoids.avatar.parent);
        Assert.Equal(1.5f, Humanoids.avatar.position.z, 1);
    }

    [Fact]
    public void KeysWalkTurnAndSidestepTheHumanoid()
    {
        Start();
        HostScene.Run(SIGN_IN, "wait 3");
        Vector3 start = Humanoid.position;
        HostScene.Run("key W 2");
        // W walks 1.5 units a second (2 s gives 3), and D turns 60 degrees a second.
        Assert.Equal(start.z + 3f, Humanoid.position.z, 1);
        HostScene.Run("key D 1");
        Assert.InRange(Humanoid.eulerAngles.y, 59f, 61f);
        HostScene.Run("key Mouse1 0.5");
        Assert.InRange(Humanoid.eulerAngles.y, 14f, 16f);
    }

    [Fact]
    public void ColliderAheadStopsWalkingForwardUntilLeft()
    {
        Start();
        HostScene.Run(SIGN_IN, "wait 3");
        float z = Humanoid.position.z;

        // While the front collider is inside the north wall, W moves nothing. After the exit, one
        // second of W walks the usual 1.5 units.
        HostScene.Run("trigger FrontCollider OnTriggerEnter Jobsite/Lobby(Clone)/Lobby_Wall_North", "key W 1");
        Assert.Equal(z, Humanoid.position.z, 2);
        HostScene.Run("trigger FrontCollider OnTriggerExit Jobsite/Lobby(Clone)/Lobby_Wall_North", "key W 1");
        Assert.Equal(z + 1.5f, Humanoid.position.z, 1);
    }

    // C9/C11: the map button opens the expo hall's map; a booth button walks the humanoid along the aisle nodes to its
    // row (walking closes the map), then to another row.
    [Fact]
    public void ExpoHallPathingWalksToABoothInRowFour()
    {
        Start();
        HostScene.Run(SIGN_IN, "wait 3", "send EXPO_HALL_Door EnterRoom", "wait 3");

        HostScene.Run("click ToggleMapButton");
        Assert.NotNull(HostScene.Find("ExpoRoomHud/ExpoRoomHudContainer/Map"));
        // Row 2 lies near z 14 and row 4 near z 34. The waits of 15 and 25 s give the walk time to
        // follow the aisle nodes.
        HostScene.Run("click Row2/MapNode21", "wait 15");
        Assert.InRange(Humanoid.position.z, 13.5f, 14.5f);
        Assert.Null(HostScene.Find("ExpoRoomHud/ExpoRoomHudContainer"));

        // The map button's first tap clears its on state, the second opens the map again.
        HostScene.Run("click ToggleMapButton", "click ToggleMapButton", "click Row4/MapNode41", "wait 25");
        Assert.InRange(Humanoid.position.z, 33.5f, 34.5f);
        // Arrival clears the automated-walking flag that the walk had set.
        Assert.False(IXTELIX_OvrInputUtility.isAutomatedWalking);
    }

    [Fact]
    public void ChairClickSeatsTheHumanoidNearbyAndWalkingGetsUp()
    {
        Start();
        // Walking back for 2 s puts the humanoid near Lobby_Chair02 and away from Lobby_Chair01,
        // so the first click seats nobody.
        HostScene.Run(SIGN_IN, "wait 3", "key S 2");
        IXTELIXSitInChair far = HostScene.Find(LOBBY + "Lobby_Chair01/Anchor").GetComponent<IXTELIXSitInChair>();
        IXTELIXSitInChair near = HostScene.Find(LOBBY + "Lobby_Chair02/Anchor").GetComponent<IXTELIXSitInChair>();
        HumanoidBehaviours behaviours = Humanoids.humanoidBehaviours;

        HostScene.Run("click " + LOBBY + "Lobby_Chair01/Anchor");
        Assert.False(far.isOccupied);
        Assert.False(behaviours.isInSeat);

        HostScene.Run("click " + LOBBY + "Lobby_Chair02/Anchor");
        Assert.True(near.isOccupied);
        Assert.True(behaviours.isInSeat);
        // A seated humanoid stands on the anchor's first child, and the anchor's tag becomes
        // Untagged while it is occupied.
        Assert.Equal(near.transform.GetChild(0).position, Humanoid.position);
        Assert.Equal("Untagged", near.gameObject.tag);

        // Any walk key gets up again.
        HostScene.Run("key W 0.2");
        Assert.False(behaviours.isInSeat);
    }

    // C10: a touch (its end sends ActivateTouchInteractiveObject) seats the humanoid in the seat the head looks at now: turned
    // round and looking down at the lobby's sofa, then turned away, nothing; turned back, the sofa.
    [Fact]
    public void TouchSeatsOnlyInTheSeatLookedAt()
    {
        Start();
        // D 3 at 60 degrees a second turns the humanoid 180 degrees. The Mouse0 drag from y 1080
        // to 0 tilts the head down, and A 1 is the turn away that D 1 below undoes.
        HostScene.Run(SIGN_IN, "wait 3", "key S 2", "key D 3", "mouse 960 1080", "key Mouse0 1 960 0", "key A 1");
        HumanoidBehaviours behaviours = Humanoids.humanoidBehaviours;

        HostScene.Run("send Humanoid ActivateTouchInteractiveObject");
        Assert.False(behaviours.isInSeat);
        HostScene.Run("key D 1", "send Humanoid ActivateTouchInteractiveObject");
        Assert.True(behaviours.isInSeat);
        // The sofa seats at its anchor's first child, as the chairs do.
        Assert.Equal(HostScene.Find(LOBBY + "Lobby_Sofa01/Anchor").transform.GetChild(0).position, Humanoid.position);
    }

    // C10: seated in the meeting room (the first sit holds the humanoid there), a click on another chair or on the podium
    // under the pointer (the first-person camera is the main camera) does nothing; a Ctrl-click takes the humanoid to it.
    [Fact]
    public void PodiumNeedsTheExecutiveKey()
    {
        Start();
        HostScene.Run(SIGN_IN, "wait 3", "send MEETING_ROOM_Door EnterRoom", "wait 8");
        Assert.Same(Humanoids.firstPersonCamera, Camera.main.transform);
        GameObject podium = HostScene.Find("Jobsite/Meeting_Room(Clone)/Meeting_Podium/Anchor");
        Vector3 start = Humanoid.position;
        Assert.False(Humanoids.humanoidMovement.CanWalkForward);

        HostScene.Run("click Jobsite/Meeting_Room(Clone)/Meeting_Chair013/Anchor");
        Assert.Equal(start, Humanoid.position);
        // MouseOver gives the line that puts the pointer over the centre of the podium's collider,
        // so the plain Mouse0 press is tried on the podium itself.
        HostScene.Run(HostScene.MouseOver(podium.GetComponent<Collider>().bounds.center), "key Mouse0 0.1");
        Assert.Equal(start, Humanoid.position);

        // With LeftControl held, the same press moves the humanoid to the podium's seat point and
        // seats it.
        HostScene.Run("key LeftControl+Mouse0 0.1");
        Assert.Equal(podium.transform.GetChild(0).position, Humanoid.position);
        Assert.True(Humanoids.humanoidBehaviours.isInSeat);
    }

    [Fact]
    public void HudButtonsGestureToggleViewTalkAndSendToThePracticeRoom()
    {
        Start();
        MobileHUD hud = HostScene.Find("MobileHUD").GetComponent<MobileHUD>();
        // Wave turns the wave button green and sets the WAVE gesture, after which the wave button
        // is inactive. The camera button enables the third-person camera, and push-to-talk turns
        // on transmission.
        HostScene.Run("click WaveIMG", "click GestureIconIMG", "click CameraIMG", "click PushToTalkIMG");

        Assert.Equal(Color.green, hud.waveIMG.color);
        Assert.Equal(HumanoidGestures.ActiveGesture.WAVE, Humanoids.humanoidGestures.activeGesture);
        Assert.False(hud.waveIMG.gameObject.activeSelf);
        Assert.True(Humanoids.humanoidBehaviours.thirdPersonCamera.enabled);
        Assert.True(IXTELIXSingleton<VoiceManager>.Instance.recorder.TransmitEnabled);

        // The first tap only warns; a second one within 10 s goes to the practice room.
        Host.Execute("click HelpIMG");
        Assert.StartsWith("Tapping Help again", Humanoids.fpcNotifications.text);
        // After one tap the room is still ENTRANCE. The second tap, with a wait of 1 s, loads
        // PRACTICE_ROOM and its PracticeRoomLoader.
        Assert.Equal(RoomLoader.ROOMS.ENTRANCE, IXTELIXSingleton<RoomLoader>.Instance.currentRoom);
        HostScene.Run("click HelpIMG", "wait 1");
        Assert.Equal(RoomLoader.ROOMS.PRACTICE_ROOM, IXTELIXSingleton<RoomLoader>.Instance.currentRoom);
        Assert.NotNull(HostScene.Find("PracticeRoomLoader"));
    }

    [Fact]
    public void BoothVoiceZoneJoinsItsGroupPostsTheVisitAndAnnouncerOverrides()
    {
        string zone = "trigger Booth1/BoothAudioZone(Clone)/AudioZone ";
        string output = ExpoHall(zone + "OnTriggerEnter IXTELIXPlayerCenterCollider");
        VoiceManager voice = IXTELIXSingleton<VoiceManager>.Instance;
        PunPlayer player = HostScene.Find("IXTELIXPlayer (Local)").GetComponent<PunPlayer>();
        // Entering booth 1's audio zone moves the voice manager, the recorder and the local
        // PunPlayer to interest group 101, and posts boothvisit/1/1/9.
        Assert.Equal(101, voice.interestGroupID);
        Assert.Equal(101, voice.recorder.InterestGroup);
        Assert.Equal(101, player.interestGroupID);
        Assert.Contains("boothvisit/1/1/9", output);

        Host.Execute("key LeftControl+T 0.02");
        // Ctrl+T makes the player an announcer: the recorder goes to group 0, Photon's default
        // group that every client hears, and the global speaking label shows.
        Assert.Equal(0, voice.recorder.InterestGroup);
        Assert.True(player.globalSpeakingTextObj.activeSelf);

        HostScene.Run(zone + "OnTriggerExit IXTELIXPlayerCenterCollider");
        // Leaving the zone returns the voice manager to group 1.
        Assert.Equal(1, voice.interestGroupID);
    }

    [Fact]
    public void BoothVideoPlaysOnApproachAndStopsOnLeaving()
    {
        string viewer = "Booth12/Booth_Monitor/Anchor/BoothMonitorViewer(Clone)";
        string zone = "trigger " + viewer + "/BoothTriggerZone(Clone)/VideoZone ";
        ExpoHall(zone + "OnTriggerEnter IXTELIXPlayerCenterCollider");
        GameObject screen = HostScene.Find(viewer + "/Screen");
        VideoPlayer video = screen.GetComponent<VideoPlayer>();
        // The video URL is built from the booth number, 12 here.
        Assert.EndsWith("/Booth/12/Video1.mp4", video.url);
        Assert.True(video.isPlaying);
        Assert.True(screen.GetComponent<MeshRenderer>().enabled);

        HostScene.Run(zone + "OnTriggerExit IXTELIXPlayerCenterCollider");
        // Leaving removes the VideoPlayer component outright and hides the screen's renderer.
        Assert.Null(screen.GetComponent<VideoPlayer>());
        Assert.False(screen.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void PamphletPagesTurnBothWaysAndTheRackFillsTheSwagBag()
    {
        string rack = "Booth1/PamphletViewer(Clone)";
        string output = ExpoHall("click " + rack);
        // Opening the rack posts swagbag/1/1/9 and shows a booklet of two pages.
        Assert.Contains("swagbag/1/1/9", output);
        PamphletBooklet booklet = HostScene.Find(rack + "/PamphletBooklet(Clone)").GetComponent<PamphletBooklet>();

        // Turning left shows the second page, and turning right shows the first again.
        HostScene.Run("click " + rack + "/PamphletBooklet(Clone)/TurnPageLeftButton");
        Assert.Equal(new[] { false, true }, booklet.pages.ConvertAll(aPage => aPage.activeSelf).ToArray());
        HostScene.Run("click " + rack + "/PamphletBooklet(Clone)/TurnPageRightButton");
        Assert.Equal(new[] { true, false }, booklet.pages.ConvertAll(aPage => aPage.activeSelf).ToArray());

        // The open booklet stays the one: a second click posts no second swag bag.
        Assert.DoesNotContain("swagbag", HostScene.Run("click " + rack));
        Assert.Single(HostScene.Find(rack).GetComponentsInChildren<PamphletBooklet>());
    }

    [Fact]
    public void ScheduleShowsStartedItemsAndTheMeetingVideoStartsBySchedule()
    {
        Start();
        HostScene.Run("send LogInOnPC AutoSignIn", "wait 3", "click Session2");
        // Session2 has not started, so its button is disabled and the click leaves the humanoid in
        // the lobby. Session1 has started and takes it to the meeting room.
        Assert.True(HostScene.Find("Session1").GetComponent<CHWorldLookAtButton>().bEnabled);
        Assert.False(HostScene.Find("Session2").GetComponent<CHWorldLookAtButton>().bEnabled);
        Assert.Equal(RoomLoader.ROOMS.LOBBY, IXTELIXSingleton<RoomLoader>.Instance.currentRoom);

        HostScene.Run("click Session1", "wait 3");
        Assert.Equal(RoomLoader.ROOMS.MEETING_ROOM, IXTELIXSingleton<RoomLoader>.Instance.currentRoom);
        VideoPlayer video = HostScene.Find("MeetingVideoPlayer").GetComponent<VideoPlayer>();
        Assert.EndsWith("/Meeting/session.mp4", video.url);
        Assert.True(video.isPlaying);
    }

    [Fact]
    public void SponsorBoardOpensTheLinkAndTheLoungeMusicPlays()
    {
        Start();
        HostScene.Run("send LogInOnPC AutoSignIn", "wait 3", "send COCKTAIL_LOUNGE_Door EnterRoom", "wait 3");
        AudioLibrary library = HostScene.Find("AudioLibrary").GetComponent<AudioLibrary>();
        // In the cocktail lounge the first song plays at half volume.
        Assert.True(library.loungeSong1.isPlaying);
        Assert.Equal(0.5f, library.loungeSong1.volume);

        string output = HostScene.Run("send LOBBY_Door EnterRoom", "wait 3", "send MEETING_ROOM_Door EnterRoom", "wait 3",
            "click Jobsite/Meeting_Room(Clone)/Sponsor_ImageL1");
        // The sponsor image sends an OpenURL line naming the sponsor's page to the output.
        Assert.Contains("OpenURL: https://www.events.example/Sponsors/lift_systems_inc", output);
    }

    [Fact]
    public void FloatingMenuOpensAtItsAnchorRotatesTheScreenAndCloses()
    {
        Start();
        // In the practice room the gaze pointer on the floating screen shows its menu launcher, which opens the menu at the
        // screen's anchor; the menu's look-at buttons turn the screen and close the menu.
        HostScene.Run("send LogInOnPC AutoSignIn", "wait 3", "send PRACTICE_ROOM_Door EnterRoom", "wait 3", "point FloatingScreen/Screen",
            "point FloatingScreen/Screen/MenuLauncher", "wait 1.5", "point RotateScreenRightButton");
        // The menu opens as the first child of FloatingMenuManager at the screen's anchor. The
        // rotate-right button leaves the screen's yaw at 90.5.
        Transform manager = HostScene.Find("FloatingMenuManager").transform;
        Assert.True(manager.GetChild(0).gameObject.activeSelf);
        Assert.Equal(HostScene.Find("FloatingScreen/MenuAnchor").transform.position, manager.position);
        Assert.Equal(90.5f, HostScene.Find("FloatingScreen").transform.eulerAngles.y, 2);

        HostScene.Run("point CloseFloatingMenuButton");
        // Pointing at the close button hides the menu again.
        Assert.False(manager.GetChild(0).gameObject.activeSelf);
    }
}
