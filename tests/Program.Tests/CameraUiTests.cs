/*
 * Drives the host scene through scripted input lines and page commands, then checks the camera,
 * view presets, settings, menus, quality options and the command-file converter by reading back
 * transforms, components and static settings. Each test starts a scene with HostScene.Start or
 * StartIn. Most assertions come after a wait long enough for tweened moves to settle.
 * HostScene.Run takes several lines and returns their output. Host.Execute runs a single line, so
 * the tests use it inside loops and where a step must be timed on its own.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraUiTests
{
    /// <summary>
    /// A 20 by 10 by 5 box with ID 101 at X 10, Z 20 under the jobsite. The selection test copies
    /// it by text replacement: Replace swaps every occurrence, and "101" appears only in the ID.
    /// </summary>
    private const string BOX = "AddObject: {\"Type\":\"Box\",\"Parent\":\"Jobsite\",\"ID\":101,\"X\":10,\"Y\":0,\"Z\":20,\"Length\":20,\"Width\":10,\"Depth\":5}";

    private static Transform Camera()
    {
        // The camera is looked up by name on each call, so nothing is held over from an earlier
        // scene.
        return HostScene.Find("MainCamera").transform;
    }

    private static TdlpCamera Tdlp()
    {
        return Camera().GetComponent<TdlpCamera>();
    }

    // Picks a view in the view dropdown and lets its tweens finish.
    private static void ChooseView(string aName)
    {
        // The option index is found by its text, so a name missing from the list would send index
        // -1.
        Dropdown views = HostScene.Find("ViewModeDropdown").GetComponent<Dropdown>();
        HostScene.Run("pick ViewModeDropdown " + views.options.FindIndex(o => o.text == aName), "wait 1.5");
    }

    private static void Drag(string aButton, string aSeconds)
    {
        // Sets the horizontal mouse axis to 1, holds the button for the given seconds, then zeroes
        // the axis, so the drag lasts only as long as the key hold and stops before the next line.
        foreach (string line in new[] { "axis Mouse X 1", "key " + aButton + " " + aSeconds, "axis Mouse X 0" })
        {
            Host.Execute(line);
        }
    }

    // U1
    [Fact]
    public void MouseDragOrbitsAndPansAndArrowKeyZoomsTheCamera()
    {
        HostScene.Start();
        // Orbiting must keep this distance to the target, compared to one decimal place below.
        float distance = Tdlp().Distance;
        Drag("Mouse0", "0.25");
        // Mouse0 with the X axis at 1 orbits: after 0.25 s the yaw lands between 20 and 90
        // degrees.
        Assert.InRange(Camera().eulerAngles.y, 20f, 90f);
        Assert.Equal(distance, Vector3.Distance(Camera().position, HostScene.Find("CameraTarget").transform.position), 1);

        // Mouse1 pans instead: the target, projected on the camera's right axis, ends more than 20
        // units to the left.
        Drag("Mouse1", "0.1");
        Vector3 target = HostScene.Find("CameraTarget").transform.position;
        Assert.True(Vector3.Dot(target, Camera().right) < -20f);

        // Holding UpArrow for 0.2 s zooms in past half the starting distance. A negative scroll
        // then zooms back out and raises the desired distance.
        HostScene.Run("key UpArrow 0.2");
        Assert.True(Tdlp().DesiredDistance < distance * 0.5f);
        float before = Tdlp().DesiredDistance;
        Host.Execute("axis Mouse ScrollWheel -1");
        Assert.True(Tdlp().DesiredDistance > before);
    }

    // U1, zoom limits: the zoom buttons step the distance (a fifth of it for the ortho size) within the camera's limits.
    [Fact]
    public void ZoomButtonsStepWithinTheDistanceAndOrthoSizeLimits()
    {
        HostScene.Start();
        float distance = Tdlp().DesiredDistance;
        HostScene.Run("click ZoomOutButton");
        // One zoom-out step adds 25 to the desired distance.
        Assert.Equal(distance + 25, Tdlp().DesiredDistance, 2);
        // Three steps in are enough to reach minDistance, which clamps the value. The 22 steps out
        // likewise end clamped at maxDistance.
        HostScene.Run("click ZoomInButton", "click ZoomInButton", "click ZoomInButton");
        Assert.Equal(Tdlp().minDistance, Tdlp().DesiredDistance, 3);
        for (int i = 0; i < 22; i++)
        {
            Host.Execute("click ZoomOutButton");
        }
        Assert.Equal(Tdlp().maxDistance, Tdlp().DesiredDistance, 3);

        // After the switch to orthographic, the zoom buttons act on DesiredOrthoDistance instead,
        // and 8 steps out clamp it at maxOrthoSize.
        HostScene.Run("click ViewModeButton");
        float size = Tdlp().DesiredOrthoDistance;
        HostScene.Run("click ZoomInButton");
        Assert.Equal(size - 5, Tdlp().DesiredOrthoDistance, 2);
        for (int i = 0; i < 8; i++)
        {
            Host.Execute("click ZoomOutButton");
        }
        Assert.Equal(Tdlp().maxOrthoSize, Tdlp().DesiredOrthoDistance, 3);
        // The desired size is only the target. The camera's orthographicSize reaches it after the
        // one-second wait.
        HostScene.Run("wait 1");
        Assert.Equal(Tdlp().maxOrthoSize, Camera().GetComponent<UnityEngine.Camera>().orthographicSize, 1);
    }

    // U1: a selection focuses the camera on the object; the lock button keeps the camera where it is.
    [Fact]
    public void SelectionFocusesTheCameraUnlessTheLockButtonLocksIt()
    {
        HostScene.Start();
        // Box 102 sits at X 90, far from 101, so a refocus on it would visibly move the target.
        HostScene.Run(BOX, BOX.Replace("101", "102").Replace("\"X\":10", "\"X\":90"));
        GameObject box = HostScene.Find("Jobsite/101");
        HostScene.Run("SetCameraTarget: {\"ID\":\"101\"}", "wait 1.5");
        Transform target = HostScene.Find("CameraTarget").transform;
        Assert.Equal(box.transform.position.x, target.position.x, 2);
        Assert.Equal(box.transform.position.z, target.position.z, 2);
        // The focus distance is the box's 20-ft length in metres (6.096) times 3.1, about 18.9.
        Assert.Equal(6.096f * 3.1f, Tdlp().DesiredDistance, 1);
        Assert.True(Tdlp().CanMove);

        // Locking flips the button sprite to Locked and keeps the target on box 101 even when 102
        // is then requested.
        HostScene.Run("click LockCameraButton");
        Assert.True(Tdlp().locked);
        Assert.Equal("Locked", HostScene.Find("LockCameraButton").GetComponent<Image>().sprite.name);
        HostScene.Run("SetCameraTarget: {\"ID\":\"102\"}", "wait 1.5");
        Assert.Equal(box.transform.position.x, target.position.x, 2);
        HostScene.Run("click LockCameraButton");
        Assert.Equal("Unlocked", HostScene.Find("LockCameraButton").GetComponent<Image>().sprite.name);
    }

    // U2, view preset names: each name places the camera at its view position around the view target.
    [Fact]
    public void ViewDropdownPresetsPlaceTheCameraByName()
    {
        HostScene.Start();
        // Each ChooseView waits 1.5 s, so these positions are the ends of the view tweens, not
        // points along them.
        ChooseView("Top");
        Assert.Equal(90f, Camera().eulerAngles.x, 1);
        Assert.True(Vector3.Distance(new Vector3(0, 77, 0), Camera().position) < 0.01f);
        ChooseView("Left");
        Assert.Equal(90f, Camera().eulerAngles.y, 1);
        Assert.Equal(-73f, Camera().position.x, 1);
        // Ground sets the IsGround flag and drops the camera to a height of 2.
        ChooseView("Ground");
        Assert.True(ViewManager.Instance.IsGround);
        Assert.Equal(2f, Camera().position.y, 2);

        // Spin enables RotateCamAround on RotateCam and clears the ground flag. The yaw is
        // compared after half a second to show that the rotation runs.
        ChooseView("Spin");
        Transform rotateCam = HostScene.Find("RotateCam").transform;
        Assert.True(rotateCam.GetComponent<RotateCamAround>().enabled);
        Assert.False(ViewManager.Instance.IsGround);
        float yaw = rotateCam.eulerAngles.y;
        HostScene.Run("wait 0.5");
        Assert.NotEqual(yaw, rotateCam.eulerAngles.y);
        // Choosing Front disables the rotator and puts RotateCam back to the identity rotation.
        ChooseView("Front");
        Assert.False(rotateCam.GetComponent<RotateCamAround>().enabled);
        Assert.Equal(Quaternion.identity, rotateCam.rotation);

        // The target is first moved by hand, so that Origin is seen to reset it to zero.
        HostScene.Find("CameraTarget").transform.position = new Vector3(5, 0, 5);
        ChooseView("Origin");
        Assert.Equal(Vector3.zero, HostScene.Find("CameraTarget").transform.position);
    }

    // U2/U3, ortho switching: a "2D " name switches to orthographic and tweens the ortho size to the view's distance.
    [Fact]
    public void TwoDimensionalPresetSwitchesToOrthographicAndTweensItsSize()
    {
        HostScene.Start();
        UnityEngine.Camera camera = Camera().GetComponent<UnityEngine.Camera>();
        // The 2D preset keeps Top's pitch of 90 but uses an orthographic projection, with a size
        // of 73 after the tween. Plain Top returns to perspective, and 2D Ground keeps the ground
        // flag while orthographic.
        ChooseView("2D Top");
        Assert.True(camera.orthographic);
        Assert.Equal(90f, Camera().eulerAngles.x, 1);
        Assert.Equal(73f, camera.orthographicSize, 0);
        ChooseView("Top");
        Assert.False(camera.orthographic);
        ChooseView("2D Ground");
        Assert.True(camera.orthographic);
        Assert.True(ViewManager.Instance.IsGround);
    }

    // U2: the Cab view takes the stored cab viewpoint (feet), or the default cab view when none was stored.
    [Fact]
    public void CabPresetUsesTheStoredViewpointOrTheDefaultCabView()
    {
        HostScene.Start();
        // With no stored viewpoint, Cab puts the camera on the CabView object's position.
        ChooseView("Cab");
        Assert.True(ViewManager.Instance.IsCabView);
        Assert.True(Vector3.Distance(HostScene.Find("CabView").transform.position, Camera().position) < 0.01f);

        ChooseView("Top");
        // The stored viewpoint is in feet: X 10 and Y 50 become 3.048 and 15.24 m. The yaw of 90
        // is taken as it is.
        HostScene.Run("SetCabViewpoint: {\"vPosition\":{\"X\":10,\"Y\":50,\"Z\":-20},\"vRotation\":{\"X\":15,\"Y\":90,\"Z\":0}}");
        ChooseView("Cab");
        Assert.Equal(3.048f, Camera().position.x, 2);
        Assert.Equal(15.24f, Camera().position.y, 2);
        Assert.Equal(90f, Camera().eulerAngles.y, 1);
        // Half a second later the height is unchanged, so nothing moves the cab camera after it is
        // placed.
        HostScene.Run("wait 0.5");
        Assert.Equal(15.24f, Camera().position.y, 2);
    }

    // U2, angle stepping: next/previous angle wrap through the eight angles with Modulo; heights stop at top and front.
    [Fact]
    public void NextAndPreviousAngleWrapAndHeightsStopAtTheirEnds()
    {
        HostScene.Start();
        ChooseView("Front");
        ViewManager views = ViewManager.Instance;
        // From Front (yaw 0), each NextAngle lowers the yaw by 45 with wrap: 0 → 315 → 270. Two
        // PreviousAngle calls go 270 → 315 → 0, and a third wraps 0 → 45.
        views.NextAngle();
        // Each step gets its own second to finish its tween before the yaw is read.
        Host.Execute("wait 1");
        Assert.Equal(315f, Camera().localEulerAngles.y, 1);
        views.NextAngle();
        Host.Execute("wait 1");
        Assert.Equal(270f, Camera().localEulerAngles.y, 1);
        views.PreviousAngle();
        Host.Execute("wait 1");
        views.PreviousAngle();
        Host.Execute("wait 1");
        Assert.Equal(0f, Camera().localEulerAngles.y, 1);
        views.PreviousAngle();
        Host.Execute("wait 1");
        Assert.Equal(45f, Camera().localEulerAngles.y, 1);

        // Three NextHeight steps reach the top pitch of 90, and three PreviousHeight steps come
        // back down to 0.
        for (int i = 0; i < 3; i++)
        {
            views.NextHeight();
            Host.Execute("wait 1");
        }
        Assert.Equal(90f, Camera().localEulerAngles.x, 1);
        for (int i = 0; i < 3; i++)
        {
            views.PreviousHeight();
            Host.Execute("wait 1");
        }
        Assert.Equal(0f, Camera().localEulerAngles.x, 1);
    }

    // U2: the dimension overlay mode sets the overlay camera's clear flags.
    [Fact]
    public void DimensionModeSetsTheOverlayCameraClearFlags()
    {
        // GlobalSettings fields are static and outlive a test, so the mode is reset before the
        // scene starts.
        GlobalSettings.currentDimensionMode = EDimensionModes.None;
        HostScene.Start();
        UnityEngine.Camera overlay = HostScene.Find("OverlayCamera").GetComponent<UnityEngine.Camera>();
        // Mode 1 sets the overlay camera to clear nothing, and mode 0 sets it to clear depth only.
        HostScene.Run("EditSettings: {\"DimensionMode\":1}");
        Assert.Equal(CameraClearFlags.Nothing, overlay.clearFlags);
        HostScene.Run("EditSettings: {\"DimensionMode\":0}");
        Assert.Equal(CameraClearFlags.Depth, overlay.clearFlags);
    }

    // U3: the view mode button switches perspective and orthographic, with a plain sky while orthographic.
    [Fact]
    public void ViewModeButtonSwitchesPerspectiveAndOrthographic()
    {
        HostScene.Start();
        UnityEngine.Camera camera = Camera().GetComponent<UnityEngine.Camera>();
        // The sky setting is saved first. Orthographic mode sets it to 0, and the return to
        // perspective must restore this value.
        int sky = SettingsManager.Instance.CurrentSettings.Sky;
        HostScene.Run("click ViewModeButton");
        Assert.True(camera.orthographic);
        Assert.Equal(0, SettingsManager.Instance.CurrentSettings.Sky);
        Assert.Equal("3DMode", HostScene.Find("ViewModeButton").GetComponent<Image>().sprite.name);
        HostScene.Run("click ViewModeButton");
        Assert.False(camera.orthographic);
        Assert.Equal(sky, SettingsManager.Instance.CurrentSettings.Sky);
    }

    // U4
    [Fact]
    public void ShadowButtonTogglesSunShadowsAndTellsThePage()
    {
        // The static shadow setting starts off here, so the first click turns shadows on.
        GlobalSettings.showShadows = false;
        HostScene.Start();
        string output = HostScene.Run("click ToggleShadowsButton");
        // The page gets SettingEdited with the JSON {"Shadows":"True"}, whose quotes are
        // backslash-escaped inside the call. The sun's shadows become Hard, and the second click
        // sends "False" and turns them off.
        Assert.Contains("ExternalCall: SettingEdited(\"{\\\"Shadows\\\":\\\"True\\\"}\")", output);
        Assert.Equal(LightShadows.Hard, HostScene.Find("Sun_LightObject").GetComponent<Light>().shadows);
        output = HostScene.Run("click ToggleShadowsButton");
        Assert.Contains("\\\"False\\\"", output);
        Assert.Equal(LightShadows.None, HostScene.Find("Sun_LightObject").GetComponent<Light>().shadows);
    }

    // U4: the page's settings reach the terrain, font, world gizmo and jobsite origin holders.
    [Fact]
    public void EditSettingsDrivesTerrainFontsGizmoAndOrigin()
    {
        HostScene.Start();
        // The compass label starts white. After the edit, the font colour and size are checked on
        // FontsHandler, not on the label.
        Assert.Equal(Color.white, HostScene.Find("CompassLabel").GetComponent<TextMeshPro>().color);
        HostScene.Run("EditSettings: {\"Ground\":3,\"ShowAxes\":false,\"ShowJobsiteOrigin\":false,\"ShowJobsiteOriginY\":true,\"strFontColor\":\"#ff0000\",\"FontSize\":4}");
        TerrainHandler terrain = HostScene.Find("SettingHolders").GetComponent<TerrainHandler>();
        // Ground 3 puts the fourth texture of mPossibleTerrains on the terrain's material.
        Assert.Same(terrain.mPossibleTerrains[3], terrain.mTerrain.GetComponent<Renderer>().material.mainTexture);
        // ShowAxes and ShowJobsiteOrigin set to false leave WorldGizmo and OriginX unfound, while
        // ShowJobsiteOriginY set to true keeps OriginY.
        Assert.Null(HostScene.Find("WorldGizmo"));
        Assert.Null(HostScene.Find("OriginX"));
        Assert.NotNull(HostScene.Find("OriginY"));
        Assert.Equal("#ff0000", FontsHandler.Instance.fontColor);
        Assert.Equal(4f, FontsHandler.Instance.fontSize);
    }

    // U5: the main menu from the page, the settings tabs, a collapsing section, a sliding panel and the field operator menus.
    [Fact]
    public void MenusOpenAndSwitchThroughThePageTabsAndButtons()
    {
        HostScene.Start();
        // MainMenu false removes the menu from Find's reach. True brings it back with EDIT_GRID as
        // the open submenu.
        HostScene.Run("UISettings: {\"MainMenu\":false}");
        Assert.Null(HostScene.Find("MainMenu"));
        HostScene.Run("UISettings: {\"MainMenu\":true}");
        Assert.NotNull(HostScene.Find("MainMenu/EDIT_GRID"));
        // Activating the jobsite editor swaps the open submenu and sets the dropdown to the
        // matching Menus value.
        QuickActivateMenus.Instance.ActivateEditJobsiteMenu();
        Assert.NotNull(HostScene.Find("MainMenu/EDIT_JOBSITE"));
        Assert.Null(HostScene.Find("MainMenu/EDIT_GRID"));
        Assert.Equal((int)QuickActivateMenus.Menus.EDIT_JOBSITE, QuickActivateMenus.Instance.dropdownMenu.value);

        // Tab 2 shows QualityOptions and hides GeneralSettings, and DisplayTab then switches in
        // turn.
        HostScene.Run("pick SettingsTabs 2");
        Assert.NotNull(HostScene.Find("SettingsPanel/QualityOptions"));
        Assert.Null(HostScene.Find("SettingsPanel/GeneralSettings"));
        HostScene.Run("click DisplayTab");
        Assert.NotNull(HostScene.Find("SettingsPanel/DisplaySettings"));
        Assert.Null(HostScene.Find("SettingsPanel/QualityOptions"));

        // Collapsing hides the content, shrinks the section's minimum height to 30 and flips the
        // arrow with a y scale of -1. Expanding restores the height of 120.
        HostScene.Run("send ViewSection ToggleDisplayState");
        Assert.Null(HostScene.Find("ViewSectionContent"));
        Assert.Equal(30f, HostScene.Find("ViewSection").GetComponent<LayoutElement>().minHeight);
        Assert.Equal(-1f, HostScene.Find("ViewSectionArrow").transform.localScale.y);
        HostScene.Run("send ViewSection ToggleDisplayState");
        Assert.Equal(120f, HostScene.Find("ViewSection").GetComponent<LayoutElement>().minHeight);

        // The slide takes its slide time (0.1 s); a click in mid-slide sends the panel back only as far as it came.
        Transform panel = HostScene.Find("SlidingPanel").transform;
        Host.Execute("click SlideButton");
        // At 0.05 s, half the slide time, the panel stands at -10.
        Host.Execute("wait 0.05");
        Assert.Equal(-10f, panel.localPosition.x, 1);
        // Two more clicks and a settled wait leave the panel at -10. One more click brings it back
        // to 0.
        HostScene.Run("click SlideButton", "click SlideButton", "wait 0.5");
        Assert.Equal(-10f, panel.localPosition.x, 1);
        HostScene.Run("click SlideButton", "wait 0.5");
        Assert.Equal(0f, panel.localPosition.x, 1);

        HostScene.Run("send FieldOperatorMenus SetMenusActive");
        Assert.NotNull(HostScene.Find("FieldOperatorMenusContainer"));
        HostScene.Run("send FieldOperatorMenus ToggleMenusOff");
        Assert.Null(HostScene.Find("FieldOperatorMenusContainer"));
    }

    // U5: tool tips, the VR command list, the show/hide toggle and the image swapping button.
    [Fact]
    public void ToolTipsTogglesAndSwappingButtonsAnswerTheirEvents()
    {
        HostScene.Start();
        // Leaving before the tip shows cancels it; resting on the button shows one.
        HostScene.Run("point HelpButton", "point", "wait 0.5");
        // The tip is a child of the button, and the tip's child at index 1 holds the text.
        Assert.Equal(0, HostScene.Find("HelpButton").transform.childCount);
        HostScene.Run("point HelpButton", "wait 0.5");
        Transform tip = HostScene.Find("HelpButton").transform.GetChild(0);
        Assert.Equal("Camera help", tip.GetChild(1).GetComponent<TextMeshProUGUI>().text);
        HostScene.Run("point");
        Assert.Equal(0, HostScene.Find("HelpButton").transform.childCount);

        // ToggleCommandList with true shows CommandList and hides PrimaryButton.
        HostScene.Run("send VRButtonToolTip ToggleCommandList true");
        Assert.NotNull(HostScene.Find("VRButtonToolTip/CommandList"));
        Assert.Null(HostScene.Find("VRButtonToolTip/PrimaryButton"));

        // The click opens the help panel and relabels the toggle. The sent message then toggles
        // the close button to non-interactable.
        HostScene.Run("click HelpToggle", "send HelpToggle ToggleButtonInteractableState");
        Assert.NotNull(HostScene.Find("HelpPanel"));
        Assert.Equal("Hide help", HostScene.Find("HelpToggleText").GetComponent<TextMeshProUGUI>().text);
        Assert.False(HostScene.Find("HelpCloseButton").GetComponent<Button>().interactable);

        Image grid = HostScene.Find("GridButton").GetComponent<Image>();
        // Each click swaps the grid button's sprite between GridOff and GridOn.
        HostScene.Run("click GridButton");
        Assert.Equal("GridOff", grid.sprite.name);
        HostScene.Run("click GridButton");
        Assert.Equal("GridOn", grid.sprite.name);
    }

    // U6: the dropdowns set anti-aliasing and the texture limit; the presets go through the dropdowns.
    [Fact]
    public void QualityDropdownsSetAntiAliasingAndTextureQuality()
    {
        HostScene.Start();
        // Anti-aliasing option 2 gives 4 samples, and texture option 1 gives a master texture
        // limit of 1, that is half resolution.
        HostScene.Run("pick AntiAliasingDropdown 2", "pick TextureQualityDropdown 1");
        Assert.Equal(4, QualitySettings.antiAliasing);
        Assert.Equal(1, QualitySettings.masterTextureLimit);
        // The lowest preset gives no anti-aliasing and limit 3. The user preset gives 8 samples
        // and full-size textures, both set through the dropdowns.
        HostScene.Run("send IXTELIXSceneManager SetLowestQualitySettings");
        Assert.Equal(0, QualitySettings.antiAliasing);
        Assert.Equal(3, QualitySettings.masterTextureLimit);
        HostScene.Run("send IXTELIXSceneManager SetUserSpecifiedSettings");
        Assert.Equal(8, QualitySettings.antiAliasing);
        Assert.Equal(0, QualitySettings.masterTextureLimit);
    }

    // U7: the free camera, the mouse's ground coordinates, labels facing the camera and the world gizmo.
    [Fact]
    public void FreeCameraMouseCoordinatesAndCameraFacingParts()
    {
        HostScene.Start();
        // With the pointer at 960, 540, the ground readout shows 0, 0. The compass label takes the
        // camera's rotation, and the world gizmo stays unrotated.
        HostScene.Run("mouse 960 540", "wait 0.1");
        Assert.Equal("X: 0\nZ: 0", HostScene.Find("MouseCoordinates").GetComponent<TextMeshProUGUI>().text);
        Assert.True(Quaternion.Angle(Camera().rotation, HostScene.Find("CompassLabel").transform.rotation) < 0.1f);
        Assert.True(Quaternion.Angle(Quaternion.identity, HostScene.Find("WorldGizmo").transform.rotation) < 0.1f);

        // In free camera mode, holding Mouse1 for 0.2 s at 960, 640 lifts the free camera above
        // the ground.
        HostScene.Run("click CameraModeToggle", "key Mouse1 0.2 960 640");
        Assert.True(HostScene.Find("FreeCamera").transform.position.y > 0);
    }

    // U8: started where a commands.txt is, the start converts it: supported commands become CommLineIn calls, line for
    // line; others become blank lines.
    [Fact]
    public void CommandLineConverterTurnsSupportedCommandsIntoCommLineInCalls()
    {
        // A fresh folder under the temp path for each run, so an earlier UnityCommands.txt can't
        // be read back.
        string folder = Path.Combine(Path.GetTempPath(), "program-tests", System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "Assets/IXTELIX/Resources"));
        // Each line wraps a command and its JSON in quotes, &apos; entities and a trailing \n'+.
        // AddPanel and AddObjectCatalogue are the unsupported commands here.
        File.WriteAllLines(Path.Combine(folder, "Assets/IXTELIX/Resources/commands.txt"), new[] {
            "'AddCrane:&apos;{\"ID\":1}&apos;\\n'+",
            "'AddPanel:&apos;{\"ID\":2}&apos;\\n'+",
            "'AddObjectCatalogue:&apos;{\"ID\":3}&apos;\\n'+",
            "'EditSettings:&apos;{\"Shadows\":true}&apos;\\n'+" });
        HostScene.StartIn(folder);
        // Each converted line keeps the JSON with escaped quotes and ends with a semicolon and a
        // space.
        Assert.Equal(new[] {
            "mCommandLineIn.AddCrane(\"{\\\"ID\\\":1}\"); ",
            "",
            "",
            "mCommandLineIn.EditSettings(\"{\\\"Shadows\\\":true}\"); " },
            File.ReadAllLines(Path.Combine(folder, "Assets/IXTELIX/Resources/UnityCommands.txt")));
    }

    // U9
    [Fact]
    public void EscapeQuits()
    {
        HostScene.Start();
        HostScene.Run("key Escape");
        Assert.True(Engine.QuitRequested);
    }

    // U2: next height goes one level from where the camera stands: from a pitch a hair above level, and from the spin
    // view's pitch between levels.
    [Fact]
    public void NextHeightGoesOneLevelFromWhereTheCameraStands()
    {
        HostScene.Start();
        // A cab pitch of 0.00001, a hair above 0, still steps to 45 and not to 0.
        HostScene.Run("SetCabViewpoint: {\"vPosition\":{\"X\":0,\"Y\":10,\"Z\":-100},\"vRotation\":{\"X\":0.00001,\"Y\":0,\"Z\":0}}",
            "send ViewManager SetCameraAtViewPosition Cab", "wait 0.5", "send ViewManager NextHeight", "wait 1");
        Assert.Equal(45f, Camera().localEulerAngles.x, 1);
        // Spin leaves a pitch of 30, and NextHeight from 30 gives 45.
        HostScene.Run("send ViewManager SetCameraAtViewPosition Spin", "wait 1.5");
        Assert.Equal(30f, Camera().localEulerAngles.x, 1);
        HostScene.Run("send ViewManager NextHeight", "wait 1");
        Assert.Equal(45f, Camera().localEulerAngles.x, 1);

        // Angles run downwards (315 ... 0): from a yaw turned by hand, next and previous angle go to the nearest level.
        HostScene.Run("SetCabViewpoint: {\"vPosition\":{\"X\":0,\"Y\":10,\"Z\":-100},\"vRotation\":{\"X\":20,\"Y\":10.7,\"Z\":0}}",
            "send ViewManager SetCameraAtViewPosition Cab", "wait 0.5", "send ViewManager NextAngle", "wait 1");
        // Yaw 10.7 lies between 0 and 45, and NextAngle, which runs downward, lands on 0.
        Assert.Equal(0f, Camera().localEulerAngles.y, 1);
        // Yaw 304.3 lies between 270 and 315, and PreviousAngle lands on 315, the nearer level.
        HostScene.Run("SetCabViewpoint: {\"vPosition\":{\"X\":0,\"Y\":10,\"Z\":-100},\"vRotation\":{\"X\":20,\"Y\":304.3,\"Z\":0}}",
            "send ViewManager SetCameraAtViewPosition Cab", "wait 0.5", "send ViewManager PreviousAngle", "wait 1");
        Assert.Equal(315f, Camera().localEulerAngles.y, 1);
    }
}
