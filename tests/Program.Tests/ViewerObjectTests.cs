/*
 * Drives the viewer's object, crane and settings commands through HostScene and checks the scene
 * they leave behind. Each test calls HostScene.Start first to get a fresh engine and data folder.
 * It then feeds command lines to HostScene.Run, which also lets pending work settle, and inspects
 * objects by their path under Jobsite or through the singletons. Jobsite objects and crane levels
 * come back scaled by 0.3048 with z negated, so X 10, Z 20 lands at (3.048, 0, -6.096), and many
 * position asserts rest on that. Obj builds AddObject lines, while Active and Near are the shared
 * checks.
 */
using UnityEngine;
using Xunit;

// Viewer page commands V1-V12: settings, menus, job-site objects, cranes, collisions, view modes and the cab viewpoint.
public class ViewerObjectTests
{
    /// <summary>
    /// The shared box 101 sits straight under Jobsite at X 10, Z 20; several tests add it only to
    /// check what a command leaves alone.
    /// </summary>
    private const string BOX = "AddObject: {\"Type\":\"Box\",\"Parent\":\"Jobsite\",\"ID\":101,\"X\":10,\"Y\":0,\"Z\":20,\"Length\":20,\"Width\":10,\"Depth\":5}";
    /// <summary>
    /// Crane C1 carries no position of its own; its levels carry the placement.
    /// </summary>
    private const string CRANE = "AddCrane: {\"ID\":\"C1\"}";
    /// <summary>
    /// Level 1 hangs from the crane, stands where box 101 stands and is turned 90 degrees about y.
    /// </summary>
    private const string LEVEL1 = "AddCraneLevel: {\"ID\":\"C1_L1\",\"Parent\":\"C1\",\"Level\":1,\"X\":10,\"Y\":0,\"Z\":20,\"RotationY\":90}";
    /// <summary>
    /// Level 2 is parented to level 1, not to the crane, so it takes level 1's place and turn and
    /// sits 30 units above it.
    /// </summary>
    private const string LEVEL2 = "AddCraneLevel: {\"ID\":\"C1_L2\",\"Parent\":\"C1_L1\",\"Level\":2,\"X\":0,\"Y\":30,\"Z\":0}";

    /// <summary>
    /// aRest is pasted right after the ID inside the braces, so it must start with a comma; an
    /// empty aRest leaves every other field to the host.
    /// </summary>
    private static string Obj(string aType, int aId, string aParent, string aRest = "")
    {
        return "AddObject: {\"Type\":\"" + aType + "\",\"Parent\":\"" + aParent + "\",\"ID\":" + aId + aRest + "}";
    }

    /// <summary>
    /// Looks the name up anywhere inside the jobsite and reads activeInHierarchy, so an object also
    /// counts as hidden when only a parent was switched off; a name that is not found gives null,
    /// and reading from it throws.
    /// </summary>
    private static bool Active(string aName)
    {
        return Jobsite.Instance.FindGameObjectInJobSite(aName).activeInHierarchy;
    }

    /// <summary>
    /// Compares with a 0.001 distance tolerance, as scaled values like 3.048 rarely come out exact
    /// in float.
    /// </summary>
    private static void Near(Vector3 aExpected, Vector3 aActual)
    {
        Assert.True(Vector3.Distance(aExpected, aActual) < 0.001f, "expected " + aExpected + ", was " + aActual);
    }

    [Fact]
    public void EditSettingsFansOutToEverySettingHolderAndEditCraneHidesCranes()
    {
        HostScene.Start();
        // Box 301 hangs under crane level C1_L1, so it shows whether ShowJobsite false reaches
        // crane children, which it must not; every other field is checked below against the
        // handler that owns it.
        string output = HostScene.Run(BOX, CRANE, LEVEL1, Obj("Box", 301, "C1_L1"),
            "EditSettings: {\"Ground\":3,\"ShowAxes\":false,\"FontSize\":5,\"strFontColor\":\"#ff0000\",\"Shadows\":true,\"ShowJobsiteOrigin\":false,\"ShowJobsite\":false,\"DimensionMode\":1}");

        Assert.DoesNotContain("Exception", output);
        Assert.False(Active("101"));
        Assert.True(Active("301"));
        Assert.False(Object.FindObjectOfType<WorldGizmoSettingsHandler>().worldGizmo.activeSelf);
        Assert.False(Object.FindObjectOfType<JobSiteOriginSettings>().originPiece[0].activeSelf);
        TerrainHandler terrain = Object.FindObjectOfType<TerrainHandler>();
        // Ground 3 selects entry 3 of the terrain's texture list as the terrain material's
        // texture.
        Assert.Same(terrain.mPossibleTerrains[3], terrain.mTerrain.GetComponent<Renderer>().material.mainTexture);
        Assert.Equal(5f, FontsHandler.Instance.fontSize);
        Assert.Equal("#ff0000", FontsHandler.Instance.fontColor);
        Assert.True(GlobalSettings.showShadows);
        Assert.Equal(3, SettingsManager.Instance.CurrentSettings.Ground);
        // DimensionMode 1 shows up as the overlay camera clearing nothing.
        Assert.Equal(CameraClearFlags.Nothing, Object.FindObjectOfType<ViewManager>().overlayCamera.clearFlags);

        // EditCrane carries its own ShowJobsite, which brings box 101 back, while ShowCranes false
        // switches off C1 itself; the font size set before must survive the EditCrane line.
        HostScene.Run("EditCrane: {\"ShowCranes\":false,\"ShowJobsite\":true}");
        Assert.True(Active("101"));
        Assert.False(Active("C1"));
        Assert.Equal(5f, FontsHandler.Instance.fontSize);
    }

    [Fact]
    public void UISettingsShowsAndHidesTheMainMenu()
    {
        HostScene.Start();
        HostScene.Run("UISettings: {\"MainMenu\":false}");
        QuickActivateMenus menus = QuickActivateMenus.Instance;
        Assert.False(menus.mainMenu.activeSelf);
        Assert.False(menus.toggleMainMenu.activeSelf);

        // Showing the menu again also brings up the EDIT_GRID submenu, not just the two objects
        // hidden before.
        HostScene.Run("UISettings: {\"MainMenu\":true}");
        Assert.True(menus.mainMenu.activeSelf);
        Assert.True(menus.toggleMainMenu.activeSelf);
        Assert.True(menus.submenus[(int)QuickActivateMenus.Menus.EDIT_GRID].activeSelf);
    }

    [Fact]
    public void AddObjectBuildsEveryTypeWithItsLogicPlacedAndParented()
    {
        HostScene.Start();
        // Shared tail for the Custom and Crane objects: sizes, their defaults and a bundle URL.
        // The string ends inside the URL value, so each use appends the file name and closes the
        // quote.
        string bundle = ",\"Version\":1,\"Length\":20,\"Width\":8,\"Depth\":10,\"DefaultL\":10,\"DefaultW\":4,\"DefaultD\":10,\"URL\":\"https://assets.example/Content/Objects/";
        string output = HostScene.Run(CRANE, LEVEL1, LEVEL2,
            Obj("Ground", 102, "Jobsite", ",\"X\":0,\"Z\":0,\"Length\":100,\"Width\":100,\"Depth\":1"),
            Obj("Cylinder", 103, "Jobsite", ",\"X\":30,\"Size\":10,\"Radius\":2"),
            Obj("ZCylinder", 104, "Jobsite", ",\"X\":-30,\"Size\":10,\"Radius\":2"),
            Obj("Text", 105, "Jobsite", ",\"Y\":10,\"TextToDisplay\":\"North gate\",\"Size\":3"),
            Obj("Sphere", 106, "Jobsite", ",\"Z\":40,\"Radius\":3,\"IgnoreCollisions\":true"),
            Obj("Complex", 107, "Jobsite", ",\"X\":50,\"Z\":50"),
            Obj("Box", 108, "107", ",\"X\":5,\"Length\":5,\"Width\":5,\"Depth\":5"),
            Obj("SupportLine", 110, "C1", ",\"Level1\":\"1\",\"Level2\":\"2\",\"PartsOfLine\":1,\"Y2\":5"),
            Obj("Custom", 201, "Jobsite", ",\"X\":10,\"Z\":10" + bundle + "Truck.unity3d\""),
            Obj("Custom", 202, "Jobsite", ",\"X\":-10,\"Z\":10" + bundle + "Truck.unity3d\""),
            Obj("Crane", 203, "Jobsite", ",\"CraneType\":\"Crawler\",\"IsCrane\":true" + bundle + "Crawler.unity3d\""));

        Assert.DoesNotContain("Exception", output);
        // A Ground object sits one level deeper, under a "New Game Object" between Jobsite and the
        // object.
        Assert.NotNull(HostScene.Find("Jobsite/New Game Object/102").GetComponent<GroundObjectLogic>());
        // X 30 times 0.3048 gives 9.144.
        Assert.Equal(9.144f, HostScene.Find("Jobsite/103").GetComponent<CylinderObjectLogic>().transform.position.x, 3);
        Assert.NotNull(HostScene.Find("Jobsite/104").GetComponent<ZCylinderObjectLogic>());
        GameObject text = HostScene.Find("Jobsite/105");
        Assert.Equal("Text", text.tag);
        Assert.Equal(3.048f, text.transform.position.y, 3);
        Assert.Equal("IgnoreCollisions", HostScene.Find("Jobsite/106").tag);
        // Radius 3 yields a scale of 1.829, which is 6 times 0.3048, so the scale spans the
        // diameter.
        Assert.Equal(1.829f, HostScene.Find("Jobsite/106").GetComponent<SphereObjectLogic>().transform.localScale.x, 3);
        GameObject part = HostScene.Find("Jobsite/107/108");
        // Box 108 at X 5 inside complex 107 at X 50, Z 50 lands at 55, 50 before scaling. 55 times
        // 0.3048 is 16.764, and 50 gives -15.24 once z is negated.
        Near(new Vector3(16.764f, 0, -15.24f), part.transform.position);
        // PartsOfLine 1 gives the support line exactly one segment child.
        Assert.Equal(1, HostScene.Find("Jobsite/C1/110").transform.childCount);
        // The segment's endPoint sits on level 2 raised by Y2: 5 times 0.3048 is 1.524 in level
        // 2's local space.
        Near(HostScene.Find("Jobsite/C1/C1_L1/C1_L2").transform.TransformPoint(new Vector3(0, 1.524f, 0)), HostScene.Find("Jobsite/C1/110/110_1/endPoint").transform.position);
        GameObject truck = HostScene.Find("Jobsite/201");
        Assert.NotNull(truck.GetComponent<CustomObjectLogic>());
        // Length 20 over DefaultL 10 and Width 8 over DefaultW 4 both give 2, and Depth 10 over
        // DefaultD 10 gives 1, which lands on y.
        Near(new Vector3(2, 1, 2), truck.transform.localScale);
        Assert.NotNull(HostScene.Find("Jobsite/202").GetComponent<CustomObjectLogic>());
        // A Crane-type object is named after its CraneType followed by its ID, here Crawler203.
        Assert.NotNull(HostScene.Find("Jobsite/Crawler203").GetComponent<CraneObjectLogic>());
    }

    [Fact]
    public void EditObjectFillsSerializableFieldsAndWaitsUntilTheObjectExists()
    {
        HostScene.Start();
        // TopOffset is a nested object whose fields fill the settings' TopOffset. The edit for 102
        // arrives before any 102 exists and must be held, and 999 never appears, which must not
        // throw.
        string output = HostScene.Run(BOX,
            "EditObject: {\"Type\":\"Box\",\"ID\":101,\"TopOffset\":{\"X\":3,\"Y\":4,\"Z\":0,\"MatrixNum\":0},\"X\":40,\"Length\":10}",
            "EditObject: {\"Type\":\"Box\",\"ID\":102,\"X\":-40}",
            "EditObject: {\"Type\":\"Box\",\"ID\":999,\"X\":-40}");

        Assert.DoesNotContain("Exception", output);
        GameObject box = HostScene.Find("Jobsite/101");
        BoxSettingsParameter settings = (BoxSettingsParameter)box.GetComponent<BoxObjectLogic>().Settings;
        Assert.Equal(4f, settings.TopOffset.Y);
        Assert.Equal(3f, settings.TopOffset.X);
        // After the edit X is 40, giving 12.192, while Z 20 from the AddObject line still gives
        // -6.096.
        Near(new Vector3(12.192f, 0, -6.096f), box.transform.position);
        Assert.Equal(3.048f, box.transform.localScale.x, 3);

        // Adding 102 only now lets the held edit apply, X -40 giving -12.192.
        HostScene.Run(BOX.Replace("101", "102"));
        Assert.Equal(-12.192f, HostScene.Find("Jobsite/102").transform.position.x, 3);
    }

    // V3/V4: resetting a turned ground object's origin moves the origin to where the object stands, so the object stays there.
    [Fact]
    public void ResetOriginKeepsATurnedGroundObjectWhereItStands()
    {
        HostScene.Start();
        // The object stands off its origin, is turned 90 degrees and has a separate origin, so
        // moving the origin without moving the object back would shift it.
        HostScene.Run(Obj("Ground", 102, "Jobsite", ",\"X\":10,\"Z\":5,\"Rotation\":90,\"OriginX\":20,\"OriginZ\":30"));
        Vector3 before = HostScene.Find("Jobsite/New Game Object/102").transform.position;

        // Sends ResetOrigin with the argument -1 to the object named 102.
        HostScene.Run("send 102 ResetOrigin -1");
        Near(before, HostScene.Find("Jobsite/New Game Object/102").transform.position);
    }

    [Fact]
    public void RemoveObjectAndRemoveCraneTakeTheirChildrenAlong()
    {
        HostScene.Start();
        // Box 108 is a child of complex 107 and C1_L2 sits two levels under C1, so the removals
        // must reach nested children; box 101 is a bystander that must stay.
        HostScene.Run(BOX, Obj("Complex", 107, "Jobsite"), Obj("Box", 108, "107"), CRANE, LEVEL1, LEVEL2,
            "RemoveObject: {\"Type\":\"Complex\",\"ID\":107}", "RemoveCrane: {\"ID\":\"C1\"}");

        Assert.Null(Jobsite.Instance.FindGameObjectInJobSite("108"));
        Assert.Null(Jobsite.Instance.FindGameObjectInJobSite("C1_L2"));
        // This looks at the scene root, so a null here, together with the jobsite lookups above,
        // shows the crane is gone everywhere.
        Assert.Null(HostScene.Find("C1"));
        Assert.NotNull(HostScene.Find("Jobsite/101"));
    }

    [Fact]
    public void ClearSubObjectsAndCompleteComplexObjectActOnlyOnAComplexObject()
    {
        HostScene.Start();
        // Completing 555 targets a missing object and clearing box 101 targets one that is not
        // complex; both must pass without an exception and change nothing.
        string output = HostScene.Run(BOX, Obj("Complex", 107, "Jobsite", ",\"Rotation\":90"), Obj("Box", 108, "107"), Obj("Sphere", 109, "107"),
            "CompleteComplexObject: {\"ID\":107}", "CompleteComplexObject: {\"ID\":555}", "ClearSubObjects: {\"Type\":\"Box\",\"ID\":101}");

        Assert.DoesNotContain("Exception", output);
        ComplexObjectLogic complex = HostScene.Find("Jobsite/107").GetComponent<ComplexObjectLogic>();
        Assert.True(complex.Merged);
        Assert.Equal(90f, complex.transform.eulerAngles.y, 3);
        Assert.NotEqual(Vector3.zero, complex.ObjectBounds.size);
        Assert.Equal(2, complex.transform.childCount);
        // Jobsite still holds only box 101 and complex 107, so clearing the box moved nothing out.
        Assert.Equal(2, Jobsite.Instance.transform.childCount);

        // Clearing the complex moves its parts out, undoes the merge and resets its local rotation
        // to identity.
        HostScene.Run("ClearSubObjects: {\"Type\":\"Complex\",\"ID\":107}");
        Assert.Equal(0, complex.transform.childCount);
        Assert.False(complex.Merged);
        // Part 108 now hangs one level below an object named MasterCleared.
        Assert.Equal("MasterCleared", Jobsite.Instance.FindGameObjectInJobSite("108").transform.parent.parent.name);
        Assert.Equal(Quaternion.identity, complex.transform.localRotation);
    }

    [Fact]
    public void CollisionDetectionReportsWhatTheCraneTouches()
    {
        HostScene.Start();
        // Box 301 rides on C1's level at the origin and is 30 long. Box 101 at X 20 overlaps it,
        // 102 at X -15 opts out with IgnoreCollisions and 103 at Z 100 is far off. C2 stands at
        // 300, 300 with nothing near it, and C9 does not exist.
        string output = HostScene.Run(CRANE, "AddCraneLevel: {\"ID\":\"C1_L1\",\"Parent\":\"C1\",\"Level\":1}", Obj("Box", 301, "C1_L1", ",\"Length\":30"),
            "AddCrane: {\"ID\":\"C2\"}", "AddCraneLevel: {\"ID\":\"C2_L1\",\"Parent\":\"C2\",\"Level\":1,\"X\":300,\"Z\":300}", Obj("Box", 302, "C2_L1"),
            Obj("Box", 101, "Jobsite", ",\"X\":20,\"Length\":20"), Obj("Box", 102, "Jobsite", ",\"X\":-15,\"IgnoreCollisions\":true"),
            Obj("Box", 103, "Jobsite", ",\"Z\":100"),
            "CollisionDetection: {\"craneName\":\"C1\",\"craneModel\":\"Crawler\"}",
            "CollisionDetection: {\"craneName\":\"C2\",\"craneModel\":\"Tower\"}",
            "CollisionDetection: {\"craneName\":\"C9\",\"craneModel\":\"Tower\"}");

        // The result reaches the page as one escaped JSON string argument; HasCollision is the
        // string "True" and Objects lists only 101.
        Assert.Contains("ExternalCall: CollisionDetected(\"{\\\"craneName\\\":\\\"C1\\\",\\\"craneModel\\\":\\\"Crawler\\\",\\\"HasCollision\\\":\\\"True\\\",\\\"Objects\\\":\\\"101\\\"}\")", output);
        // A crane touching nothing still gets an answer, with HasCollision "False" and an empty
        // Objects.
        Assert.Contains("ExternalCall: CollisionDetected(\"{\\\"craneName\\\":\\\"C2\\\",\\\"craneModel\\\":\\\"Tower\\\",\\\"HasCollision\\\":\\\"False\\\",\\\"Objects\\\":\\\"\\\"}\")", output);
        // An unknown crane gets no answer at all.
        Assert.DoesNotContain("C9", output);
    }

    [Fact]
    public void SetViewModeChangesTheModeAndEveryUserModeAffectedFollows()
    {
        HostScene.Start();
        TdlpCamera camera = Object.FindObjectOfType<TdlpCamera>();
        // The camera is switched off first so that mode 4 can be seen turning it back on.
        camera.enabled = false;
        HostScene.Run("SetViewMode: {\"ViewMode\":4}");
        Assert.Equal(EUserModes.EditJobsite, GlobalSettings.currentUserMode);
        Assert.True(camera.enabled);

        HostScene.Run("SetViewMode: {\"ViewMode\":9}");
        // Mode 9 is checked only by its number, and it turns the camera off.
        Assert.Equal(9, (int)GlobalSettings.currentUserMode);
        Assert.False(camera.enabled);
    }

    [Fact]
    public void SetCabViewpointStoresTheCoordinatesTheCabViewUses()
    {
        HostScene.Start();
        // The second line moves the camera to the Cab view position, which reads the stored
        // coordinates.
        HostScene.Run("SetCabViewpoint: {\"vPosition\":{\"X\":10,\"Y\":20,\"Z\":-30},\"vRotation\":{\"X\":10,\"Y\":90,\"Z\":0},\"JoystickConfiguration\":\"A\",\"CabConfiguration\":\"B\"}",
            "send ViewManager SetCameraAtViewPosition Cab");

        // The six numbers are stored as position then rotation, comma separated.
        Assert.Equal("10,20,-30,10,90,0", PlayerPrefs.GetString("CabCoordinates"));
        Transform camera = HostScene.Find("MainCamera").transform;
        // Each position value is scaled by 0.3048, so -30 gives -9.144; unlike jobsite objects, z
        // keeps its sign here.
        Near(new Vector3(3.048f, 6.096f, -9.144f), camera.position);
        Assert.Equal(90f, camera.eulerAngles.y, 3);
    }

    [Fact]
    public void ShowJobsiteHidesAndShowsTheJobsiteButNotTheCranes()
    {
        HostScene.Start();
        HostScene.Run(BOX, Obj("Sphere", 106, "Jobsite"), CRANE, LEVEL1, "ShowJobsite: {\"Visible\":false}");
        Assert.False(Active("101"));
        Assert.False(Active("106"));
        // Crane level C1_L1 stays active while jobsite objects 101 and 106 are hidden.
        Assert.True(Active("C1_L1"));
        Assert.False(SettingsManager.Instance.CurrentSettings.ShowJobsite);

        HostScene.Run("ShowJobsite: {\"Visible\":true}");
        Assert.True(Active("101"));
        Assert.True(Active("106"));
    }

    [Fact]
    public void AddCraneLevelsArePlacedRotatedAndEdited()
    {
        HostScene.Start();
        // The edit moves C1_L2 from Y 30 to 40 and turns it about z. X_L1 names Jobsite as its
        // parent, which is no crane, and C1_L7 was never added.
        string output = HostScene.Run(CRANE, LEVEL1, LEVEL2, "EditCraneLevel: {\"ID\":\"C1_L2\",\"Y\":40,\"RotationZ\":60}",
            "AddCraneLevel: {\"ID\":\"X_L1\",\"Parent\":\"Jobsite\",\"Level\":1}", "EditCraneLevel: {\"ID\":\"C1_L7\",\"Y\":1}");

        GameObject crane = HostScene.Find("Jobsite/C1");
        Assert.Equal("Crane", crane.tag);
        Transform level1 = HostScene.Find("Jobsite/C1/C1_L1").transform;
        // Level 1 at X 10, Z 20 gives (3.048, 0, -6.096).
        Near(new Vector3(3.048f, 0, -6.096f), level1.position);
        Assert.Equal(90f, level1.eulerAngles.y, 3);
        Transform level2 = HostScene.Find("Jobsite/C1/C1_L1/C1_L2").transform;
        // Level 1 is at height 0, so level 2's world height is its own Y 40 times 0.3048, 12.192.
        Assert.Equal(12.192f, level2.position.y, 3);
        Assert.Equal(60f, level2.localEulerAngles.z, 3);
        Assert.Equal(2, level2.GetComponent<CranePartLogic>().Parameter.Level);
        Assert.Contains("Error: A crane level was added to something that is not a crane.", output);
        Assert.Contains("Error: The required crane level does not exist.", output);
        // The rejected level is not created anywhere.
        Assert.Null(HostScene.Find("X_L1"));
    }

    // V3: a ZCylinder lies along z (its logic keeps x/z and sets only y), turned by its Rotation.
    [Fact]
    public void ZCylinderLiesAlongZ()
    {
        HostScene.Start();
        HostScene.Run(Obj("ZCylinder", 401, "Jobsite", ",\"Y\":10,\"Z\":30,\"Size\":2,\"Length\":10,\"Rotation\":30"));
        Near(new Vector3(90, 30, 0), HostScene.Find("Jobsite/401").transform.localEulerAngles);
    }

    // V3/V5: a removed Crane-type object (renamed CraneType+ID) frees its ID, so the ID added again can be edited.
    [Fact]
    public void ARemovedCraneObjectsIdCanBeUsedAgain()
    {
        HostScene.Start();
        // The same line is sent twice, the second time after the first object with ID 901 was
        // removed.
        string crane = Obj("Crane", 901, "Jobsite", ",\"CraneType\":\"Crawler\",\"Version\":1,\"URL\":\"https://assets.example/Content/Objects/Crawler.unity3d\"");
        // Each wait lets the bundle load before the next command. The edit then finds the re-added
        // Crawler901, and X 40 gives 12.192.
        HostScene.Run(crane, "wait 1", "RemoveObject: {\"Type\":\"Crane\",\"ID\":901}", crane, "wait 1",
            "EditObject: {\"Type\":\"Crane\",\"ID\":901,\"X\":40,\"CraneType\":\"Crawler\"}");
        Assert.Equal(12.192f, HostScene.Find("Jobsite/Crawler901").transform.position.x, 3);
    }
}
