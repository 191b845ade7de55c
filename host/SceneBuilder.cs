// Builds in code the scenes the scripts expect (objects named as the code looks them up, with the inspector fields set), and parts of Resources prefabs.
using System.Collections.Generic;
using System.Reflection;
using Passer;
using Passer.Humanoid;
using Photon.Voice.PUN;
using Photon.Voice.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class SceneBuilder
{
    public const string MAIN_SCENE = "VirtualLiftPlan";
    public const string PERSISTENT_ROOT = "IXTELIX";

    private static List<GameObject> mRoots = new List<GameObject>();

    public static void Build(string aScene)
    {
        mRoots.Clear();
        switch (aScene)
        {
            case MAIN_SCENE:
                BuildMainScene();
                break;
            case "LOBBY":
                BuildRoom<LobbyRoomLoader>("LobbyRoomLoader");
                break;
            case "EXPO_HALL":
                BuildRoom<ExpoHallRoomLoader>("ExpoHallRoomLoader").zones = Obj("Zones", null, false);
                break;
            case "MEETING_ROOM":
                Obj("MeetingVideoPlayer").AddComponent<UnityEngine.Video.VideoPlayer>();
                Obj("LiveStreamPlayer", Obj("LiveStreamPlayerContainer"), false);
                BuildRoom<MeetingRoomLoader>("MeetingRoomLoader");
                break;
            case "COCKTAIL_LOUNGE":
                BuildRoom<CocktailLoungeLoader>("CocktailLoungeLoader");
                break;
            case "PRACTICE_ROOM":
                BuildRoom<PracticeRoomLoader>("PracticeRoomLoader");
                break;
            default:
                Debug.Log("host: scene " + aScene + " has no objects");
                break;
        }
        foreach (GameObject root in mRoots)
        {
            root.SetActive(true);
        }
        mRoots.Clear();
    }

    public static void BuildPrefab(string aName, GameObject aPrefab)
    {
        switch (aName)
        {
            case "CylinderLine":
                aPrefab.AddComponent<MeshFilter>();
                aPrefab.AddComponent<MeshRenderer>().material = NewMaterial(aName);
                break;
            // Room doors: RoomLoader.CreateDoorAssignments gives each child named after a room its DoorMessenger.
            case "Lobby":
                AddDoors(aPrefab, "EXPO_HALL", "MEETING_ROOM", "COCKTAIL_LOUNGE", "PRACTICE_ROOM");
                DoorMessenger meetingDoor = aPrefab.transform.Find("MEETING_ROOM_Door").gameObject.AddComponent<DoorMessenger>();
                meetingDoor.room = RoomLoader.ROOMS.MEETING_ROOM;
                meetingDoor.sessionType = RoomLoader.SessionType.EDUCATIONAL;
                meetingDoor.videoURL = "https://media.example/Content/Conference/1/Meeting/session.mp4";
                break;
            // Booth slots, found by name (Utilities.GetBooth): Booth_Reference000 to Booth_Reference060.
            case "Conference_Hall_Footprints":
                for (int i = 0; i <= 60; i++)
                {
                    GameObject slot = new GameObject("Booth_Reference0" + i.ToString("00"));
                    slot.transform.SetParent(aPrefab.transform, false);
                    slot.transform.localPosition = new Vector3(i % 10 * 8, 0, i / 10 * 10);
                }
                break;
            case "Expo_Hall":
            case "Meeting_Room":
            case "Cocktail_Lounge":
            case "Practice_Room":
                AddDoors(aPrefab, "LOBBY");
                break;
        }
    }

    private static void AddDoors(GameObject aRoom, params string[] aRooms)
    {
        for (int i = 0; i < aRooms.Length; i++)
        {
            GameObject door = new GameObject(aRooms[i] + "_Door");
            door.transform.SetParent(aRoom.transform, false);
            door.transform.localPosition = new Vector3(-15 + 10 * i, 0, 20);
        }
    }

    private static T BuildRoom<T>(string aLoaderName) where T : MonoBehaviour
    {
        Obj("EntranceSpawn");
        AddJobsite();
        return Obj(aLoaderName).AddComponent<T>();
    }

    // The scene's Jobsite; the kept IXTELIXSceneManager's jobsite field points at it.
    private static GameObject AddJobsite()
    {
        GameObject jobsite = Obj("Jobsite");
        jobsite.AddComponent<Jobsite>();
        foreach (IXTELIXSceneManager sceneManager in Object.FindObjectsOfType<IXTELIXSceneManager>(true))
        {
            sceneManager.jobsite = jobsite;
        }
        return jobsite;
    }

    private static void BuildMainScene()
    {
        if (Object.FindObjectOfType<DoNotDestroyData>() == null)
        {
            BuildPersistentObjects();
        }

        AddJobsite();

        GameObject target = Obj("CameraTarget");
        GameObject camera = Obj("MainCamera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 20, -40);
        camera.transform.eulerAngles = new Vector3(25, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<Skybox>();
        camera.AddComponent<PerspectiveSwitcher>();
        camera.AddComponent<ScreenShotCamera>().useForScreenshot = true;
        camera.AddComponent<TdlpCamera>().target = target.transform;
        GameObject overlay = Obj("OverlayCamera", camera);
        Camera overlayCamera = overlay.AddComponent<Camera>();

        GameObject sun = Obj("Sun_LightObject");
        sun.transform.eulerAngles = new Vector3(50, -30, 0);
        sun.AddComponent<Light>().type = LightType.Directional;

        GameObject views = Obj("ViewManager");
        Obj("Target", views);
        Obj("CabView").tag = "CabView";
        Obj("GroundTarget").tag = "GroundTarget";
        GameObject rotateCam = Obj("RotateCam");
        rotateCam.tag = "RotateCam";
        rotateCam.AddComponent<RotateCamAround>().enabled = false;
        GameObject positions = Obj("ViewPositions");
        AddViewPosition(positions, "Spin", new Vector3(30, 45, 0));
        AddViewPosition(positions, "Ground", new Vector3(0, 0, 0));
        AddViewPosition(positions, "Top", new Vector3(90, 0, 0));
        AddViewPosition(positions, "Front", new Vector3(0, 0, 0));
        AddViewPosition(positions, "Back", new Vector3(0, 180, 0));
        AddViewPosition(positions, "Left", new Vector3(0, 90, 0));
        AddViewPosition(positions, "Right", new Vector3(0, 270, 0));
        ViewManager viewManager = views.AddComponent<ViewManager>();
        viewManager.startCamera = camera.GetComponent<Camera>();
        viewManager.overlayCamera = overlayCamera;

        GameObject holders = Obj("SettingHolders");
        holders.AddComponent<CustomSettings>();
        holders.AddComponent<DimensionSettings>();
        holders.AddComponent<FontsHandler>();
        holders.AddComponent<ShadowSettings>();
        SkyboxHandler skybox = holders.AddComponent<SkyboxHandler>();
        skybox.skyboxMaterials = new List<Material>();
        for (int i = 0; i < 13; i++)
        {
            skybox.skyboxMaterials.Add(NewMaterial("Skybox" + i));
        }
        TerrainHandler terrain = holders.AddComponent<TerrainHandler>();
        terrain.mTerrain = Obj("Terrain", holders);
        terrain.mTerrain.AddComponent<MeshRenderer>().material = NewMaterial("Terrain");
        terrain.mPossibleTerrains = new Texture2D[8];
        terrain.mGridColorPerTerrain = new Color[8];
        for (int i = 0; i < 8; i++)
        {
            terrain.mPossibleTerrains[i] = new Texture2D(2, 2);
            terrain.mGridColorPerTerrain[i] = Color.white;
        }
        terrain.mEmptyMaterial = NewMaterial("Empty");
        terrain.cam = camera.GetComponent<Camera>();
        JobSiteOriginSettings origin = holders.AddComponent<JobSiteOriginSettings>();
        GameObject originObject = Obj("JobsiteOrigin", holders);
        origin.originPiece = new[] { Obj("OriginX", originObject), Obj("OriginZ", originObject) };
        origin.YOriginPiece = Obj("OriginY", originObject);
        WorldGizmoSettingsHandler gizmo = holders.AddComponent<WorldGizmoSettingsHandler>();
        gizmo.worldGizmo = Obj("WorldGizmo", overlay);
        Obj("SceneStart").AddComponent<SceneStart>();
    }

    private static void BuildPersistentObjects()
    {
        GameObject root = Obj(PERSISTENT_ROOT);
        DoNotDestroyData data = root.AddComponent<DoNotDestroyData>();

        Obj("CommLineIn", root).AddComponent<CommLineIn>();

        SettingsManager settings = Obj("SettingsManager", root).AddComponent<SettingsManager>();
        settings.diffuse = Shader.Find("Legacy Shaders/Diffuse");
        settings.transDiffuse = Shader.Find("Legacy Shaders/Transparent/Diffuse");
        settings.otherShader = Shader.Find("Standard");
        settings.unlitTextured = Shader.Find("Unlit/Texture");

        AssetLoader assets = Obj("AssetLoader", root).AddComponent<AssetLoader>();
        assets.loadedTexture256 = new Texture2D(256, 256);
        assets.loadedTexture512 = new Texture2D(512, 512);
        assets.loadedTexture1024 = new Texture2D(1024, 1024);
        assets.loadedTexture2048 = new Texture2D(2048, 2048);
        assets.placeHolderTexture = new Texture2D(2, 2);

        Obj("SceneSerializer", root).AddComponent<SceneSerializer>();
        Obj("FunctionDelayer", root).AddComponent<FunctionDelayer>();
        Obj("UserModeHandler", root).AddComponent<UserModeHandler>().startUserMode = EUserModes.Normal;

        GameObject shots = Obj("ScreenShot", root);
        ScreenShot screenShot = shots.AddComponent<ScreenShot>();
        screenShot.mTester = Obj("ScreenShotTester", shots);
        screenShot.mTester.AddComponent<MeshRenderer>().sharedMaterial = NewMaterial("ScreenShotTester");
        screenShot.mTesterTwo = Obj("ScreenShotTesterTwo", shots);
        shots.AddComponent<CaptureScreenShot>();

        Obj("SupportLinesManager", root).AddComponent<SupportLinesManager>();
        BuildMenus(root);

        GameObject states = Obj("GameStateManager", root);
        states.AddComponent<GameStateManager>();
        states.AddComponent<ChangeScene>();
        data.gIC = Obj("GlobalInputController", root).AddComponent<GlobalInputController>();

        GameObject sceneManagerObject = Obj("IXTELIXSceneManager", root);
        IXTELIXSceneManager sceneManager = sceneManagerObject.AddComponent<IXTELIXSceneManager>();
        sceneManagerObject.AddComponent<QualitySettingsManager>();
        string web = System.Environment.GetEnvironmentVariable(WebStandIn.UrlVariable) ?? "http://127.0.0.1";
        sceneManager.getURL = web + "/liftplan/get";
        sceneManager.postURL = web + "/liftplan/post";
        sceneManager.versionWarning = Obj("VersionWarning", sceneManagerObject, false);
        sceneManager.coporateAccountBlockers = new List<GameObject>();
        sceneManager.coporateAccountBlockerMessages = new List<GameObject>();
        sceneManager.loadingScreen = Obj("LoadingScreen", sceneManagerObject, false);
        sceneManager.loadingAnimation = Obj("LoadingAnimation", sceneManager.loadingScreen).transform;
        sceneManager.spinRate = 360;

        Obj("RoomLoader", root).AddComponent<RoomLoader>();

        GameObject voiceObject = Obj("VoiceManager", root);
        VoiceManager voice = voiceObject.AddComponent<VoiceManager>();
        voice.recorder = voiceObject.AddComponent<Recorder>();
        voice.voiceConnection = voiceObject.AddComponent<PhotonVoiceNetwork>();

        GameObject login = Obj("LogInOnPC", root);
        LogInOnPC logInOnPC = login.AddComponent<LogInOnPC>();
        // The PC auto sign-in is the conference's start; the viewer starts without it (send LogInOnPC AutoSignIn starts it).
        logInOnPC.enabled = false;
        logInOnPC.punPlayerManager = login.AddComponent<PunPlayerManager>();
        logInOnPC.networkingStarter = login.AddComponent<NetworkingStarter>();
        logInOnPC.photonVoiceNetwork = (PhotonVoiceNetwork)voice.voiceConnection;

        BuildHumanoid(root);
        BuildMobileHUD(root);
    }

    private static void BuildMenus(GameObject aRoot)
    {
        GameObject menusObject = Obj("QuickActivateMenus", aRoot);
        QuickActivateMenus menus = menusObject.AddComponent<QuickActivateMenus>();
        menus.mainMenu = Obj("MainMenu", menusObject);
        menus.toggleMainMenu = Obj("ToggleMainMenu", menusObject);
        menus.dropdownMenu = Obj("MenuDropdown", menus.mainMenu).AddComponent<TMP_Dropdown>();
        menus.submenus = new List<GameObject>();
        foreach (string name in System.Enum.GetNames(typeof(QuickActivateMenus.Menus)))
        {
            if (name != "MAX")
            {
                menus.submenus.Add(Obj(name, menus.mainMenu, false));
            }
        }
        menus.controlPanel = Obj("ControlPanel", menusObject);
        menus.controlPanelButton = Obj("ControlPanelButton", menusObject);
        menus.mousePanel = Obj("MousePanel", menusObject);
    }

    private static void BuildHumanoid(GameObject aRoot)
    {
        GameObject managerObject = Obj("IXTELIXHumanoidManger", aRoot);
        IXTELIXHumanoidManger manager = managerObject.AddComponent<IXTELIXHumanoidManger>();
        GameObject container = Obj("HumanoidContainer", aRoot);
        manager.humanoidContainer = container.transform;
        GameObject humanoid = Obj("Humanoid", container);
        manager.humanoidControl = humanoid.AddComponent<HumanoidControl>();
        manager.avatar = Obj("Avatar", humanoid).transform;
        manager.headTarget = Obj("HeadTarget", humanoid).transform;
        manager.headTarget.localPosition = new Vector3(0, 1.7f, 0);
        manager.leftHandTarget = Obj("LeftHandTarget", humanoid).transform;
        AddHand(manager.leftHandTarget.gameObject);
        manager.rightHandTarget = Obj("RightHandTarget", humanoid).transform;
        AddHand(manager.rightHandTarget.gameObject);
        manager.hipTarget = Obj("HipTarget", humanoid).transform;
        manager.hipTarget.localPosition = new Vector3(0, 1, 0);
        GameObject firstPerson = Obj("FirstPersonCamera", manager.headTarget.gameObject);
        firstPerson.AddComponent<Camera>();
        manager.firstPersonCamera = firstPerson.transform;
        manager.fpcNotifications = Obj("FpcNotifications", firstPerson).AddComponent<TextMeshProUGUI>();

        manager.humanoidBehaviours = humanoid.AddComponent<HumanoidBehaviours>();
        manager.humanoidBehaviours.thirdPersonCamera = Obj("ThirdPersonCamera", humanoid, false).AddComponent<Camera>();
        manager.humanoidBehaviours.reticle = Obj("Reticle", firstPerson, false);
        manager.humanoidMovement = humanoid.AddComponent<HumanoidMovement>();
        manager.humanoidMovement.walkingHUDCardboard = Obj("WalkingHUDCardboard", humanoid, false);
        manager.humanoidMovement.walkingTarget = Obj("WalkingTarget", container);
        manager.humanoidMovement.walkingDirectionsContainer = Obj("WalkingDirections", humanoid);
        manager.humanoidMovement.walkSpeed = 1.5f;
        manager.humanoidMovement.sidewardSpeed = 1f;
        manager.humanoidMovement.turnSpeed = 60f;
        manager.humanoidMovement.mouseTurnMaxSpeed = 90f;
        manager.humanoidGestures = humanoid.AddComponent<HumanoidGestures>();
    }

    private static void AddHand(GameObject aTarget)
    {
        HandTarget hand = aTarget.AddComponent<HandTarget>();
        foreach (string pose in System.Enum.GetNames(typeof(HumanoidGestures.Pose)))
        {
            MixedPose mixedPose = new MixedPose();
            mixedPose.pose = ScriptableObject.CreateInstance<Pose>();
            mixedPose.pose.name = pose;
            hand.poseMixer.mixedPoses.Add(mixedPose);
        }
    }

    private static void BuildMobileHUD(GameObject aRoot)
    {
        GameObject hudObject = Obj("MobileHUD", aRoot);
        MobileHUD hud = hudObject.AddComponent<MobileHUD>();
        SetSerialized(hud, "debugText", Ui<Text>("DebugText", Obj("DebugPanel", hudObject)));
        hud.debugTextOutput1 = Ui<TextMeshProUGUI>("DebugTextOutput1", hudObject);
        hud.debugTextOutput2 = Ui<TextMeshProUGUI>("DebugTextOutput2", hudObject);
        hud.pointIMG = Ui<Image>("PointIMG", hudObject);
        hud.waveIMG = Ui<Image>("WaveIMG", hudObject);
        hud.fistBumpIMG = Ui<Image>("FistBumpIMG", hudObject);
        hud.shakeHandIMG = Ui<Image>("ShakeHandIMG", hudObject);
        hud.gestureIconIMG = Ui<Image>("GestureIconIMG", hudObject);
        hud.helpIMG = Ui<Image>("HelpIMG", hudObject);
        hud.helpKeyboardIMG = Ui<Image>("HelpKeyboardIMG", hudObject);
        hud.saveIMG = Ui<Image>("SaveIMG", hudObject);
        hud.LeftJoystick = Obj("LeftJoystick", hudObject);
        hud.RightJoystick = Obj("RightJoystick", hudObject);
        MobileJoystick joysticks = hudObject.AddComponent<MobileJoystick>();
        joysticks.LeftStick = hud.LeftJoystick.AddComponent<Joystick>();
        joysticks.RightStick = hud.RightJoystick.AddComponent<Joystick>();
        joysticks.debugTextOutput = hud.debugTextOutput2;
        hud.joystickIconIMG = Ui<Image>("JoystickIconIMG", hudObject);
        hud.LeftPanel = Obj("LeftPanel", hudObject);
        hud.RightPanel = Obj("RightPanel", hudObject);
        hud.leftButtonContainer = Obj("LeftButtonContainer", hud.LeftPanel);
        hud.rightButtonContainer = Obj("RightButtonContainer", hud.RightPanel);
        hud.mapIMG = Ui<Image>("MapIMG", hud.leftButtonContainer);
        hud.crosshairIMG = Ui<Image>("CrosshairIMG", hud.leftButtonContainer);
        hud.cameraIMG = Ui<Image>("CameraIMG", hud.leftButtonContainer);
        hud.lookJoystickIMG = Ui<Image>("LookJoystickIMG", hud.leftButtonContainer);
        hud.CardboardUI = Obj("CardboardUI", hudObject);
        hud.closeButton = Ui<Button>("CloseButton", hud.CardboardUI);
        hud.switchVRButton = Ui<Button>("SwitchVRButton", hud.CardboardUI);
        hud.scanQRButton = Ui<Button>("ScanQRButton", hud.CardboardUI);
        hud.cardboardCamera = Obj("CardboardCamera", hudObject).transform;
        joysticks.cardboardCamera = hud.cardboardCamera;
        hud.fpcCamera = Obj("FpcCamera", hudObject);
        hud.ReturnHomeButton = Obj("ReturnHomeButton", hud.rightButtonContainer);
        hud.ToggleMapButton = Obj("ToggleMapButton", hud.rightButtonContainer);
        hud.ToggleCardboardButton = Obj("ToggleCardboardButton", hud.rightButtonContainer);
        hud.ToggleJoysticksButton = Obj("ToggleJoysticksButton", hud.rightButtonContainer);
        hud.TogglePhoneLookButton = Obj("TogglePhoneLookButton", hud.rightButtonContainer);
        hud.LookUI = Obj("LookUI", hudObject);
        hud.mapNodes = new CHWorldLookAtButton[0];
        hud.pushToTalkIMG = Ui<Image>("PushToTalkIMG", hudObject);
        hud.pushToTalk_IsTalkingIMG = Ui<Image>("PushToTalkIsTalkingIMG", hud.pushToTalkIMG.gameObject);
    }

    private static void AddViewPosition(GameObject aParent, string aName, Vector3 aEuler)
    {
        GameObject position = Obj(aName + "View", aParent);
        position.transform.eulerAngles = aEuler;
        position.AddComponent<ViewPosition>().associatedViewName = aName;
    }

    private static void SetSerialized(object aTarget, string aField, object aValue)
    {
        aTarget.GetType().GetField(aField, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(aTarget, aValue);
    }

    private static Material NewMaterial(string aName)
    {
        Material material = new Material(Shader.Find("Standard"));
        material.name = aName;
        return material;
    }

    private static T Ui<T>(string aName, GameObject aParent) where T : Component
    {
        GameObject go = Obj(aName, aParent);
        go.AddComponent<RectTransform>();
        return go.AddComponent<T>();
    }

    // A root object is made inactive until the whole scene is built, so Awake runs with the fields set, as after a scene load.
    private static GameObject Obj(string aName, GameObject aParent = null, bool aActive = true)
    {
        GameObject go = new GameObject(aName);
        if (aParent == null)
        {
            go.SetActive(false);
            if (aActive)
            {
                mRoots.Add(go);
            }
        }
        else
        {
            go.transform.SetParent(aParent.transform, false);
            go.SetActive(aActive);
        }
        return go;
    }
}

// Plays the main scene's start event: the viewer runs in the START_GAME state.
public class SceneStart : MonoBehaviour
{
    private void Start()
    {
        IXTELIXSingleton<GameStateManager>.Instance.StartGame();
    }
}
