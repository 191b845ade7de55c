using System.IO;
using System.Linq;
using Photon.Pun;
using Photon.Realtime;
using TMPro;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

public class ConferenceRoomTests
{
    private const string SIGN_IN = "send LogInOnPC AutoSignIn";

    private static string Conference(params string[] aLines)
    {
        HostScene.Start();
        return HostScene.Run(new[] { SIGN_IN, "wait 1" }.Concat(aLines).ToArray());
    }

    private static GameObject Find(string aPath)
    {
        return HostScene.Find(aPath);
    }

    // C1: the lobby prefab placed in the Jobsite, doors tagged with their DoorMessenger, seats given their
    // teleport targets, walls given colliders while floor pieces stay walkable.
    [Fact]
    public void AutoSignInLoadsTheLobbyWithDoorsSeatsAndWalls()
    {
        Conference();

        Assert.Equal(RoomLoader.ROOMS.LOBBY, RoomLoader.Instance.currentRoom);
        GameObject door = Find("Jobsite/Lobby(Clone)/EXPO_HALL_Door");
        Assert.Equal("EXPO_HALL", door.tag);
        Assert.Equal(RoomLoader.ROOMS.EXPO_HALL, door.GetComponent<DoorMessenger>().room);
        Assert.NotNull(Find("Jobsite/Lobby(Clone)/Lobby_Chair01/Anchor/TeleportToSeat(Clone)"));
        Assert.NotNull(Find("Jobsite/Lobby(Clone)/Lobby_Chair01/Anchor").GetComponent<IXTELIXSitInChair>());
        Assert.NotNull(Find("Jobsite/Lobby(Clone)/Lobby_Sofa01/Anchor/TeleportToSofa(Clone)"));
        Assert.NotNull(Find("Jobsite/Lobby(Clone)/Lobby_Wall_North").GetComponent<MeshCollider>());
        Assert.Equal("HumanoidCollidable", Find("Jobsite/Lobby(Clone)/Lobby_Wall_North").tag);
        Assert.Null(Find("Jobsite/Lobby(Clone)/LobbyCarpet").GetComponent<Collider>());
        Assert.Null(Find("Jobsite/Lobby(Clone)/MeetingRoomHud").GetComponent<Collider>());
    }

    // C1: the page's AddConferenceHall outside the three conference-hall rooms builds the expo hall and runs the loading screen.
    [Fact]
    public void AddConferenceHallFromThePageBuildsTheExpoHallAndRunsTheLoadingScreen()
    {
        HostScene.Start();
        string output = HostScene.Run("AddConferenceHall: {\"Parent\":\"Jobsite\",\"ID\":2,\"URL\":\"ExpoHall\",\"Version\":1}");

        Assert.DoesNotContain("Exception", output);
        Assert.NotNull(Find("Jobsite/Conference_Hall_Footprints(Clone)/Booth_Reference060"));
        Assert.NotNull(Find("Jobsite/Expo_Hall(Clone)/Expo_Sofa01/Anchor/TeleportToSofa(Clone)"));
        Assert.NotNull(Find("Jobsite/Expo_Hall(Clone)/Expo_Wall_North").GetComponent<MeshCollider>());
        Assert.Null(Find("Jobsite/Expo_Hall(Clone)/Ceiling_Tile01").GetComponent<Collider>());
        Assert.True(IXTELIXSceneManager.Instance.loadingScreen.activeSelf);
    }

    // C1/C3/C7: the cocktail lounge door loads its scene, whose loader builds the lounge (carpet and sconces left without colliders).
    [Fact]
    public void CocktailLoungeDoorLoadsTheLounge()
    {
        Conference("send COCKTAIL_LOUNGE_Door EnterRoom", "wait 1");

        Assert.Equal(RoomLoader.ROOMS.COCKTAIL_LOUNGE, RoomLoader.Instance.currentRoom);
        Assert.Null(Find("Jobsite/Conference_Hall_Footprints(Clone)"));
        Assert.NotNull(Find("Jobsite/Cocktail_Lounge(Clone)/Lounge_Chair01/Anchor/TeleportToSeat(Clone)"));
        Assert.NotNull(Find("Jobsite/Cocktail_Lounge(Clone)/Lounge_Wall_North").GetComponent<MeshCollider>());
        Assert.Null(Find("Jobsite/Cocktail_Lounge(Clone)/Lounge_Carpet").GetComponent<Collider>());
        Assert.Null(Find("Jobsite/Cocktail_Lounge(Clone)/Wall_Sconce01").GetComponent<Collider>());
        Assert.Equal("COCKTAIL_LOUNGE", PhotonNetwork.CurrentRoom.Name);
    }

    // C1/C7: DoorMessenger.EnterRoom for a meeting room hands its session to the RoomLoader; the meeting room gets its
    // chairs listed, a podium, the walls' colliders and the session video.
    [Fact]
    public void MeetingRoomDoorLoadsTheSessionIntoTheMeetingRoom()
    {
        Conference("send MEETING_ROOM_Door EnterRoom", "wait 1");

        Assert.Equal(RoomLoader.ROOMS.MEETING_ROOM, RoomLoader.Instance.currentRoom);
        Assert.Equal(1, RoomLoader.Instance.meetingRoomID);
        Assert.Equal("MEETING_ROOM1", PhotonNetwork.CurrentRoom.Name);
        Assert.Equal(30, Object.FindObjectOfType<MeetingRoomLoader>().chairs.Count);
        Assert.NotNull(Find("Jobsite/Meeting_Room(Clone)/Meeting_Podium/Anchor").GetComponent<IXTELIXStandAtPodium>());
        Assert.NotNull(Find("Jobsite/Meeting_Room(Clone)/Wall_Long1").GetComponent<MeshCollider>());
        Assert.Equal("HumanoidCollidable", Find("Jobsite/Meeting_Room(Clone)/Wall_Short1").tag);
        Assert.Null(Find("Jobsite/Meeting_Room(Clone)/Meeting_Ceiling").GetComponent<Collider>());
        Assert.Equal("https://media.example/Content/Conference/1/Meeting/session.mp4", Find("MeetingVideoPlayer").GetComponent<VideoPlayer>().url);
        Assert.Null(Find("LiveStreamPlayerContainer"));
    }

    // C2/C3: the lobby's ConferenceServerLoader fills boothConfigs from the booth server; the expo hall's loader adds
    // booths 1-60 but the excluded ones; a bundle booth's parts are textured from the content server and a part whose
    // image is missing (404) is removed with the monitor or TV it holds; viewers, pamphlet rack and voice zone are added.
    [Fact]
    public void ExpoHallBuildsTheBoothsFromTheBoothServer()
    {
        Conference("send EXPO_HALL_Door EnterRoom", "wait 2");

        Assert.Equal(4, RoomLoader.Instance.boothConfigs.Count);
        Assert.Equal(42, Enumerable.Range(1, 60).Count(i => Find("Booth" + i) != null));
        Assert.Null(Find("Booth2"));
        GameObject booth = Find("Booth_Reference001/Booth1");
        Assert.NotNull(booth.transform.Find("Booth_Backdrop_Large").GetComponent<Renderer>().material.mainTexture);
        Assert.Equal("Unlit/Texture", booth.transform.Find("Booth_Table").GetComponent<Renderer>().material.shader.name);
        Assert.Null(booth.transform.Find("Booth_Stand"));
        Assert.Null(booth.transform.Find("Booth_Monitor"));
        Assert.Null(booth.transform.Find("TV"));
        Assert.Equal(101, booth.GetComponentInChildren<InterestGroupTrigger>().audioZoneID);
        Assert.Equal(1, booth.GetComponentInChildren<PamphletRack>().boothID);
        Assert.Null(Find("Booth9/Booth_Backdrop_Large"));
        Assert.NotNull(Find("Booth12/Booth_Monitor/Anchor/BoothMonitorViewer(Clone)/BoothTriggerZone(Clone)/VideoZone").GetComponent<BoothVideo>());
    }

    // C2/C3: the practice room's local (type 0) booth 0 is finished in its frontprint slot 25 with local textures,
    // walls, viewers and voice zone.
    [Fact]
    public void PracticeRoomFinishesItsLocalBoothInItsFrontprintSlot()
    {
        Conference("send PRACTICE_ROOM_Door EnterRoom", "wait 1");

        GameObject booth = Find("Booth_Reference025/Booth0");
        Assert.NotNull(booth);
        Assert.NotNull(booth.transform.Find("Booth_Table").GetComponent<MeshCollider>());
        Assert.NotNull(booth.transform.Find("TV/Anchor/BoothTVViewer(Clone)"));
        Assert.Equal(100, booth.GetComponentInChildren<InterestGroupTrigger>().audioZoneID);
        Assert.NotNull(Find("Booth_Reference026/Booth25"));
        Assert.NotNull(Find("Jobsite/Practice_Room(Clone)/Practice_Wall_North").GetComponent<MeshCollider>());
    }

    // C3: the page's LoadBoothData replaces the booth layouts the expo hall reads.
    [Fact]
    public void LoadBoothDataFromThePageSetsTheBoothLayouts()
    {
        HostScene.Start();
        HostScene.Run("LoadBoothData: [{\"Number\":5,\"Layout\":2},{\"Number\":6,\"Layout\":0}]");

        Assert.Equal(new[] { 5, 6 }, RoomLoader.Instance.boothConfigs.Select(c => c.Number));
        Assert.Equal(2, RoomLoader.Instance.boothConfigs[0].Layout);
    }

    private static string SignIn(string aEmail, string aCode)
    {
        HostScene.Start();
        return HostScene.Run("type SignIn/EmailInputField " + aEmail, "type SignIn/KeyInputField " + aCode, "click SignIn/ValidateButton");
    }

    // C4: a known attendee (looked up on the sign-in stand-in) fills the name and company, locks the fields and shows the arrows.
    [Fact]
    public void SignInWithAKnownAttendeeFillsAndLocksTheForm()
    {
        SignIn("Tester@mail.example", "12345");

        Assert.Equal("Test Attendee", Find("SignIn/NameInputField").GetComponent<TMP_InputField>().text);
        Assert.Equal("Example Builders", Find("SignIn/CompanyInputField").GetComponent<TMP_InputField>().text);
        Assert.Equal("Test Attendee", DoNotDestroyData.Instance.NameTag);
        Assert.Equal(101, DoNotDestroyData.Instance.GetCurrentUserInfo().UserID);
        Assert.False(Find("SignIn/EmailInputField").GetComponent<TMP_InputField>().interactable);
        Assert.False(Find("SignIn/ValidateButton").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.Equal("User Validated!", Find("SignIn/ValidateButton/Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.NotNull(Find("SignIn/NextArrow"));
        Assert.NotNull(Find("SignIn/EmailCheck"));
    }

    // C4: a wrong code (the sign-in stand-in answers an error status and page) shows the X marks; a blank field is refused
    // before any lookup.
    [Fact]
    public void SignInRefusesABlankFieldAndMarksUnknownCredentials()
    {
        string output = SignIn("", "12345");
        Assert.Contains("Email or Code Input field was blank or null", output);
        Assert.DoesNotContain("Verifying User Credentials", output);
        Assert.Null(Find("SignIn/EmailX"));

        SignIn("tester@mail.example", "11111");
        Assert.NotNull(Find("SignIn/EmailX"));
        Assert.NotNull(Find("SignIn/KeyX"));
        Assert.Null(Find("SignIn/NextArrow"));
        Assert.Equal("", Find("SignIn/NameInputField").GetComponent<TMP_InputField>().text);
    }

    // C5: HostLogin keeps the added names in LoginAccounts.json and lists them; selecting one names the room; clearing empties both.
    [Fact]
    public void HostLoginAddsSelectsAndClearsSavedAccounts()
    {
        HostScene.Start();
        HostScene.Run("type HostLoginNameField Crane Crew", "type HostLoginNameField Site Office", "click HostLoginButtons/Site Office");

        string file = Path.Combine(Application.persistentDataPath, "LoginAccounts.json");
        Assert.Contains("\"Crane Crew\",\"Site Office\"", File.ReadAllText(file));
        Assert.Equal("Site Office", Find("HostLogin/HostLoginButtons/Site Office").GetComponent<HandButtonUI>().stringValue);
        Assert.Equal("Crane Crew", Find("HostLogin/HostLoginButtons/Crane Crew/Text").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("Site Office", DoNotDestroyData.Instance.RoomName);

        HostScene.Run("send HostLogin ClearStoredAccounts");
        Assert.Equal(0, Find("HostLogin/HostLoginButtons").transform.childCount);
        Assert.DoesNotContain("Crane Crew", File.ReadAllText(file));
    }

    // C5: CompanyID keeps only the last company added, and its confirm button carries it; the list is read back on load.
    [Fact]
    public void CompanyIDKeepsTheLastCompanyAndLoadsItBack()
    {
        HostScene.Start();
        HostScene.Run("type CompanyIDNameField EVVEVEX", "type CompanyIDNameField ACME");

        Assert.Equal(new[] { "ACME" }, Find("CompanyID/CompanyIDButtons").transform.Cast<Transform>().Select(t => t.name));
        Assert.Equal("ACME", Find("CompanyID/ConfirmIDButton").GetComponent<HandButtonUI>().stringValue);

        HostScene.Run("send CompanyID LoadAccounts");
        Assert.Equal(2, Find("CompanyID/CompanyIDButtons").transform.childCount);
    }

    // C6: auto sign-in joins the lobby's Photon room in the company's lobby and spawns the local player; JoinAudioRoom
    // then connects the voice room.
    [Fact]
    public void AutoSignInJoinsTheLobbyRoomSpawnsThePlayerAndJoinsTheAudioRoom()
    {
        string output = Conference("click JoinAudioButton");

        Assert.Equal(ClientState.Joined, PhotonNetwork.NetworkClientState);
        Assert.Equal("LOBBY", PhotonNetwork.CurrentRoom.Name);
        Assert.Equal("EVVEVEX", DoNotDestroyData.Instance.CompanyID);
        GameObject player = Find("IXTELIXPlayer (Local)");
        Assert.Same(player, IXTELIXHumanoidManger.Instance.GetLocalPlayer());
        Assert.Contains("Audio Connecting", output);
        Assert.Equal(ClientState.Joined, Object.FindObjectOfType<Photon.Voice.PUN.PhotonVoiceNetwork>().ClientState);
    }

    // C6/C5: changing room leaves and rejoins Photon, so the lobby lists the room left; RESET_GAME leaves, disconnects
    // and reloads the main scene, whose ClientLogin lists that room.
    [Fact]
    public void ChangingRoomRejoinsAndResetGameReturnsToTheMainSceneListingTheRooms()
    {
        string output = Conference("send EXPO_HALL_Door EnterRoom", "wait 1");
        Assert.Contains("Leaving Room", output);
        Assert.Equal("EXPO_HALL", PhotonNetwork.CurrentRoom.Name);
        Assert.NotNull(Find("IXTELIXPlayer (Local)"));

        HostScene.Run("send GameStateManager ResetNetworkState", "wait 3");
        Assert.Equal(ClientState.Disconnected, PhotonNetwork.NetworkClientState);
        Assert.NotNull(Find("SceneStart"));
        Assert.Null(Find("ExpoHallRoomLoader"));
        Assert.NotNull(Find("ClientLogin/ClientLoginButtons/LOBBY"));
    }

    // C7: a door's trigger acts only for the humanoid: the meeting-room door shows the meeting room HUD, the expo-hall
    // door loads the hall; the lobby's sitting zone moves the local player into the sitting area's room and back.
    [Fact]
    public void DoorTriggersReactToTheHumanoidOnly()
    {
        Conference("trigger Jobsite/Lobby(Clone)/EXPO_HALL_Door OnTriggerEnter IXTELIXPlayerCenterCollider", "wait 1");
        Assert.Equal(RoomLoader.ROOMS.LOBBY, RoomLoader.Instance.currentRoom);

        HostScene.Run("trigger Jobsite/Lobby(Clone)/MEETING_ROOM_Door OnTriggerEnter Humanoid");
        Assert.NotNull(Find("MeetingRoomHud/MeetingRoomHudContainer"));
        Assert.Equal(RoomLoader.ROOMS.LOBBY, RoomLoader.Instance.currentRoom);

        HostScene.Run("trigger LobbySittingZone OnTriggerExit IXTELIXPlayerCenterCollider", "wait 1");
        Assert.Equal(RoomLoader.ROOMS.LOBBY_SITTING, RoomLoader.Instance.currentRoom);
        Assert.Equal("LOBBY_SITTING", PhotonNetwork.CurrentRoom.Name);
        HostScene.Run("trigger LobbySittingZone OnTriggerExit IXTELIXPlayerCenterCollider", "wait 1");
        Assert.Equal(RoomLoader.ROOMS.LOBBY, RoomLoader.Instance.currentRoom);

        HostScene.Run("trigger Jobsite/Lobby(Clone)/EXPO_HALL_Door OnTriggerEnter FrontCollider", "wait 1");
        Assert.Equal(RoomLoader.ROOMS.EXPO_HALL, RoomLoader.Instance.currentRoom);
        Assert.Equal(RoomLoader.ROOMS.LOBBY, RoomLoader.Instance.previousRoom);
        Assert.NotNull(Find("Jobsite/Expo_Hall(Clone)"));
    }

    // C7: the expo hall's aisle zone moves the local player's center collider into the area's Photon room; others are ignored.
    [Fact]
    public void PunRoomZoneTransitionsTheLocalPlayerToTheAreaRoom()
    {
        Conference("send EXPO_HALL_Door EnterRoom", "wait 6");
        HostScene.Run("other IXTELIXPlayer 0 1.7 4", "trigger Zones/EXPO_HALL_AREA1_Zone OnTriggerEnter IXTELIXPlayer (Remote)/IXTELIXPlayerCenterCollider", "wait 1");
        Assert.Equal(RoomLoader.ROOMS.EXPO_HALL, RoomLoader.Instance.currentRoom);

        HostScene.Run("trigger Zones/EXPO_HALL_AREA1_Zone OnTriggerEnter IXTELIXPlayer (Local)/IXTELIXPlayerCenterCollider", "wait 1");
        Assert.Equal(RoomLoader.ROOMS.EXPO_HALL_AREA1, RoomLoader.Instance.currentRoom);
        Assert.Equal("EXPO_HALL_AREA1", PhotonNetwork.CurrentRoom.Name);
        Assert.NotNull(Find("Booth1"));
    }

    // C7/C8: the lobby's HumanoidGender, for a female avatar chosen in the entrance, finds the lobby's meeting room HUD
    // (named MeetingRoomHud) and moves it to her height.
    [Fact]
    public void FemaleAvatarSetsUpTheLobbysMeetingRoomHud()
    {
        HostScene.Start();
        HostScene.Run("click Female1ButtonImage", SIGN_IN, "wait 1");

        HumanoidGender gender = Object.FindObjectOfType<HumanoidGender>();
        Assert.Same(Find("Jobsite/Lobby(Clone)/MeetingRoomHud"), gender.meetingHUD);
        Assert.Equal(new Vector3(-0.501f, 1.626f, 0.504f), gender.meetingHUD.GetComponent<HudPositionManager>().StartPos);
    }

    // C6: after ResetLiftPlan (RESET_GAME reloads the main scene and disconnects) signing in again loads the lobby again
    // and joins its Photon room again.
    [Fact]
    public void SignInAfterAResetLoadsTheLobbyAgain()
    {
        Conference("send IXTELIXSceneManager ResetLiftPlan", "wait 3", SIGN_IN, "wait 1");

        Assert.Equal(RoomLoader.ROOMS.LOBBY, RoomLoader.Instance.currentRoom);
        Assert.NotNull(Find("Jobsite/Lobby(Clone)"));
        Assert.Equal("LOBBY", PhotonNetwork.CurrentRoom?.Name);
    }
}
