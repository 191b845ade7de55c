/*
 * Checks the viewer page's sun, colour, selection, sky, camera, capture, scene store, command
 * file, lift plan and page-call commands end to end. Each test starts a fresh host with
 * HostScene.Start, or StartIn for a given working folder, and sends command lines through
 * HostScene.Run. It then reads the scene, the singletons, PlayerPrefs or what Host.Web received.
 * Tests that need served files start a WebStandIn on a folder from TempFolder or on the data
 * beside this source file, and point URLs at it. Run's printed text is searched for exceptions,
 * errors and the ExternalCall lines meant for the page.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

// Viewer page commands V10, V13-V24: cab viewpoint, sun, selection, sky, camera target, captures, scene store, command files, lift plan, page calls, movies, booth images.
public class ViewerPageTests
{
    /// <summary>
    /// Box 101 at X 10, Z 20, used wherever a plain jobsite object is needed.
    /// </summary>
    private const string BOX = "AddObject: {\"Type\":\"Box\",\"Parent\":\"Jobsite\",\"ID\":101,\"X\":10,\"Y\":0,\"Z\":20,\"Length\":20,\"Width\":10,\"Depth\":5}";
    /// <summary>
    /// Sphere 102 at X 30, Z 20, whose scaled place the camera-target test checks.
    /// </summary>
    private const string SPHERE = "AddObject: {\"Type\":\"Sphere\",\"Parent\":\"Jobsite\",\"ID\":102,\"X\":30,\"Y\":0,\"Z\":20,\"Length\":8,\"Width\":8,\"Depth\":8}";

    /// <summary>
    /// CallerFilePath fills aSource with this source file's path at compile time, so the data is
    /// found beside the source whatever the working folder is.
    /// </summary>
    private static string DataFolder([CallerFilePath] string aSource = "")
    {
        return Path.Combine(Path.GetDirectoryName(aSource), "Data", "ViewerPage");
    }

    /// <summary>
    /// Each call makes a new uniquely named folder with a Content subfolder for served files.
    /// </summary>
    private static string TempFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, "Content"));
        return folder;
    }

    /// <summary>
    /// Only direct children of Jobsite are found, by the path Jobsite/name.
    /// </summary>
    private static bool InJobsite(string aName)
    {
        return HostScene.Find("Jobsite/" + aName) != null;
    }

    // Width and height from the PNG header.
    private static (int, int) PngSize(byte[] aPng)
    {
        // A PNG starts with an 8-byte signature, then the IHDR chunk's 4-byte length and 4-byte
        // type. The width is therefore the big-endian int at bytes 16 to 19, and the height is at
        // 20 to 23.
        return ((aPng[16] << 24) | (aPng[17] << 16) | (aPng[18] << 8) | aPng[19], (aPng[20] << 24) | (aPng[21] << 16) | (aPng[22] << 8) | aPng[23]);
    }

    [Fact]
    public void ChangeSunPositionMovesTheSunAndAimsItAtTheOrigin()
    {
        HostScene.Start();
        // Angle 30 becomes the sun's x angle.
        HostScene.Run("ChangeSunPosition: {\"PositionX\":100,\"PositionZ\":50,\"Angle\":30}");
        Transform sun = HostScene.Find("Sun_LightObject").transform;
        Assert.Equal(new Vector3(100, 0, 50), sun.position);
        Assert.Equal(30f, sun.eulerAngles.x, 2);
        // Aiming from (100, 0, 50) at the origin points along (-100, 0, -50). Its yaw, atan2(-100,
        // -50), is -116.565 degrees, which reads back as 243.435.
        Assert.Equal(243.435f, sun.eulerAngles.y, 2);
    }

    // V10: the cab coordinates are stored with dot decimals under a comma culture too, so they split back into six values.
    [Fact]
    public void SetCabViewpointStoresDotDecimalsUnderACommaCulture()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // Under German settings a float prints with a decimal comma, which would add extra
            // commas to the comma-separated list.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            HostScene.Start();
            HostScene.Run("SetCabViewpoint: {\"vPosition\":{\"X\":10.5,\"Y\":20,\"Z\":-30},\"vRotation\":{\"X\":10,\"Y\":90.5,\"Z\":0}}");
            Assert.Equal("10.5,20,-30,10,90.5,0", PlayerPrefs.GetString("CabCoordinates"));
            UnityEngine.UI.Dropdown views = HostScene.Find("ViewModeDropdown").GetComponent<UnityEngine.UI.Dropdown>();
            // Picks the Cab entry by its index in the dropdown, then waits for the camera move to
            // finish.
            HostScene.Run("pick ViewModeDropdown " + views.options.FindIndex(o => o.text == "Cab"), "wait 1.5");
            // X 10.5 times 0.3048 gives 3.2004, so the stored value split back correctly.
            Assert.Equal(3.2004f, HostScene.Find("MainCamera").transform.position.x, 3);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void SetCraneColorsColoursTheCranesPartsAgainAndAgain()
    {
        HostScene.Start();
        // The first call sets both Carrier and Lattice.
        HostScene.Run("AddCrane: {\"ID\":\"C1\"}", "SetCraneColors: {\"Parent\":\"C1\",\"Carrier\":\"#FF0000\",\"Lattice\":\"#00FF00\"}");
        CraneLogic crane = HostScene.Find("Jobsite/C1").GetComponent<CraneLogic>();
        Assert.Equal(Color.red, crane.GetPartColor(CraneParts.Carrier));
        Assert.Equal(Color.green, crane.GetPartColor(CraneParts.Lattice));

        HostScene.Run("SetCraneColors: {\"Parent\":\"C1\",\"Carrier\":\"#0000FF\"}");
        Assert.Equal(Color.blue, crane.GetPartColor(CraneParts.Carrier));
        // A part left out of the second call goes back to white instead of keeping green.
        Assert.Equal(Color.white, crane.GetPartColor(CraneParts.Lattice));
    }

    [Fact]
    public void SelectObjectWaitsForARealIdAndZeroSelectsNone()
    {
        HostScene.Start();
        // The selection names 101 before the box exists, so it has to wait until BOX adds it.
        HostScene.Run("SelectObject: {\"ID\":\"101\"}", BOX);
        Assert.Same(HostScene.Find("Jobsite/101"), ViewManager.Instance.mSelection);

        HostScene.Run("SelectObject: {\"ID\":\"0\"}");
        Assert.Null(ViewManager.Instance.mSelection);
    }

    [Fact]
    public void AddSkyboxSetsTheSkyNoneClearsItAndAnUnknownSkyFallsBack()
    {
        HostScene.Start();
        SkyboxHandler sky = SkyboxHandler.Instance;
        HostScene.Run("AddSkybox: {\"Sky\":7}");
        Assert.Same(sky.skyboxMaterials[7], sky.cameraSkybox.material);

        // Sky 0 removes the sky, and the camera clears to a solid colour.
        HostScene.Run("AddSkybox: {\"Sky\":0}");
        Assert.Equal(CameraClearFlags.SolidColor, sky.cam.clearFlags);

        // 20 has no material, so it falls back to material 0 and shows the skybox again.
        HostScene.Run("AddSkybox: {\"Sky\":20}");
        Assert.Equal(CameraClearFlags.Skybox, sky.cam.clearFlags);
        Assert.Same(sky.skyboxMaterials[0], sky.cameraSkybox.material);
    }

    [Fact]
    public void SetCameraTargetFocusesTheCameraOnTheObject()
    {
        HostScene.Start();
        // The wait lets the camera finish moving to the target.
        HostScene.Run(SPHERE, "SetCameraTarget: {\"ID\":\"102\"}", "wait 2");
        Transform target = HostScene.Find("MainCamera").GetComponent<TdlpCamera>().target;
        // The target lands on sphere 102's scaled place: 30 gives 9.144 and Z 20 gives -6.096.
        Assert.Equal(9.144f, target.position.x, 2);
        Assert.Equal(-6.096f, target.position.z, 2);
    }

    [Fact]
    public void CapturesPostAPngOfTheRenderedSizeToThePageUrl()
    {
        HostScene.Start();
        // A unique path per run keeps this test's uploads apart from any others Host.Web holds.
        string url = Host.Web.Url + "/capture/" + Guid.NewGuid().ToString("N");
        string output = HostScene.Run("TakeSnapshot: {\"PostUrl\":\"" + url + "/snap\"}", "wait 1");
        Texture2D snap = ScreenShot.Instance.mScreenShot;
        // Each run waits for its upload, so the print's answer comes before the window capture leaves print preview.
        output += HostScene.Run("RequestImageCapture: {\"PostUrl\":\"" + url + "/print\",\"IsHighRes\":false,\"AntiAlias\":2}", "wait 1");
        output += HostScene.Run("RequestWindowCapture: {\"PostUrl\":\"" + url + "/window\",\"IsHighRes\":true,\"AntiAlias\":4}", "wait 1");

        Assert.DoesNotContain("out of bounds", output);
        // The snapshot posts at 3840 by 2160. The print capture without high resolution posts at
        // 1920 by 1080, and the window capture with it at 3840 by 2160.
        Assert.Equal((3840, 2160), PngSize(Host.Web.Posts(new Uri(url).AbsolutePath + "/snap").Single().Image));
        Assert.Equal((1920, 1080), PngSize(Host.Web.Posts(new Uri(url).AbsolutePath + "/print").Single().Image));
        Assert.Equal((3840, 2160), PngSize(Host.Web.Posts(new Uri(url).AbsolutePath + "/window").Single().Image));
        Assert.Equal(EUserModes.Print, GlobalSettings.currentUserMode);
        Assert.Contains("ExternalCall: unityImageUploaded()", output);
        // Unity's == on a destroyed object compares equal to null, so this shows the snapshot's
        // texture was destroyed by a later capture.
        Assert.True(snap == null, "the earlier capture's texture is destroyed");
    }

    [Fact]
    public void ACaptureWithoutPostUrlPostsNothing()
    {
        HostScene.Start();
        // Counts the posts before the capture so that only new ones matter.
        int posts = Host.Web.Posts().Count;
        string output = HostScene.Run("RequestWindowCapture: {\"IsHighRes\":true}", "wait 1");
        Assert.DoesNotContain("Exception", output);
        Assert.Equal(posts, Host.Web.Posts().Count);
    }

    [Fact]
    public void SaveSceneStoresEveryObjectAndLoadSceneBringsThemBack()
    {
        HostScene.Start();
        // A unique name, so a scene stored by another run cannot satisfy the check.
        string name = "vb" + Guid.NewGuid().ToString("N");
        // ResetScene empties the jobsite, so LoadScene has to rebuild it from the store.
        HostScene.Run(BOX, SPHERE, "SaveScene: " + name, "ResetScene: {}");
        Assert.NotNull(Host.Web.GetScene(name));
        Assert.False(InJobsite("101"));

        // The wait lets the stored scene finish loading.
        HostScene.Run("LoadScene: " + name, "wait 1");
        Assert.True(InJobsite("101"));
        Assert.NotNull(HostScene.Find("Jobsite/102").GetComponent<SphereObjectLogic>());
    }

    [Fact]
    public void SaveSceneWithAnEmptyNameStoresNothing()
    {
        HostScene.Start();
        string output = HostScene.Run(BOX, "SaveScene:");
        Assert.DoesNotContain("Exception", output);
        Assert.Null(Host.Web.GetScene(""));
    }

    [Fact]
    public void ResetSceneClearsTheJobsite()
    {
        HostScene.Start();
        HostScene.Run(BOX, SPHERE, "AddCrane: {\"ID\":\"C1\"}", "ResetScene: {\"UnityPlayerID\":\"7\"}");
        // Objects and the crane alike are gone from Jobsite.
        Assert.Equal(0, HostScene.Find("Jobsite").transform.childCount);
    }

    // U8's output: CommandLineConverter turns commands.txt into UnityCommands.txt, which GetCommandsFromFile downloads and runs.
    [Fact]
    public void GetCommandsFromFileRunsAConvertedCommandFileThenTellsThePage()
    {
        // commands.txt is placed under Assets/IXTELIX/Resources in a fresh folder that becomes the
        // working folder for the start.
        string folder = TempFolder();
        string resources = Path.Combine(folder, "Assets", "IXTELIX", "Resources");
        Directory.CreateDirectory(resources);
        File.Copy(Path.Combine(DataFolder(), "commands.txt"), Path.Combine(resources, "commands.txt"));
        // Starting in that folder runs the conversion, and UnityCommands.txt appears next to
        // commands.txt.
        HostScene.StartIn(folder);
        // The converted file is copied into Content so that the WebStandIn below can serve it.
        File.Copy(Path.Combine(resources, "UnityCommands.txt"), Path.Combine(folder, "Content", "UnityCommands.txt"));
        using (WebStandIn server = WebStandIn.Start(folder))
        {
            string output = HostScene.Run("GetCommandsFromFile: {\"URL\":\"" + server.Url + "/Content/UnityCommands.txt\"}");
            Assert.DoesNotContain("Exception", output);
            Assert.Contains("ExternalCall: fileLoaded()", output);
        }
        // C7, 201 and 202 come from the command file; fileLoaded also reaches /liftplan/post as a
        // post.
        Assert.True(InJobsite("C7"));
        Assert.True(InJobsite("201"));
        Assert.NotNull(HostScene.Find("Jobsite/202").GetComponent<CylinderObjectLogic>());
        Assert.Contains(Host.Web.Posts("/liftplan/post"), p => p.Text == "fileLoaded();");
    }

    [Fact]
    public void GetCommandsFromFileWithAMissingFileRunsNothingAndDoesNotTellThePage()
    {
        HostScene.Start();
        // none.txt is not on the server, so the download fails.
        string output = HostScene.Run("GetCommandsFromFile: {\"URL\":\"" + Host.Web.Url + "/Content/none.txt\"}");
        Assert.DoesNotContain("fileLoaded", output);
    }

    [Fact]
    public void LoadFromFileRunsDataJsonAndExecuteBatchRunsEncodedLines()
    {
        HostScene.Start();
        // Each run has its own persistentDataPath from HostScene, so copying data.json there
        // cannot collide with another run.
        File.Copy(Path.Combine(DataFolder(), "data.json"), Path.Combine(Application.persistentDataPath, "data.json"));
        // The batch text uses HTML character references: &#34; is a double quote and &#10; a line
        // feed. The line feed splits the text into an AddObject line and an AddCrane line.
        HostScene.Run("LoadFromFile:",
            "ExecuteBatch: AddObject: {&#34;Type&#34;:&#34;Box&#34;,&#34;Parent&#34;:&#34;Jobsite&#34;,&#34;ID&#34;:7,&#34;X&#34;:1,&#34;Y&#34;:0,&#34;Z&#34;:1,&#34;Length&#34;:2,&#34;Width&#34;:2,&#34;Depth&#34;:2}&#10;"
            + "AddCrane: {&#34;ID&#34;:&#34;C3&#34;}");
        // C8, 211 and 212 come from data.json; 7 and C3 come from the batch.
        Assert.True(InJobsite("C8"));
        Assert.True(InJobsite("211"));
        Assert.True(InJobsite("212"));
        Assert.True(InJobsite("7"));
        Assert.True(InJobsite("C3"));
    }

    // A command file's batch waits while AssetLoader downloads a Custom object's bundle, so the page hears fileLoaded after it arrived.
    [Fact]
    public void FileLoadedComesAfterTheCustomBundleArrived()
    {
        HostScene.Start();
        string folder = TempFolder();
        // Any content will do for the served bundle; the check here is only about order.
        File.WriteAllText(Path.Combine(folder, "Content", "Tank"), "bundle");
        using (WebStandIn server = WebStandIn.Start(folder))
        {
            // The command file names the served bundle, so running it needs a download before the
            // batch can go on.
            File.WriteAllText(Path.Combine(folder, "Content", "file.txt"), "AddObject: {\"Type\":\"Custom\",\"Parent\":\"Jobsite\",\"ID\":401,\"X\":0,\"Y\":0,\"Z\":0,"
                + "\"Length\":10,\"Width\":10,\"Depth\":10,\"URL\":\"" + server.Url + "/Content/Tank\",\"Version\":1}\n");
            bool bundleLoadedFirst = false;
            StringWriter output = new StringWriter();
            // When the bundle arrives, records whether fileLoaded had not been printed yet.
            AssetLoader.Instance.OnAssetBundleLoaded += (aUrl, aBundle) => bundleLoadedFirst = !output.ToString().Contains("fileLoaded");
            TextWriter original = Console.Out;
            // Output is captured by hand instead of with HostScene.Run, because the handler above
            // reads it while commands are still running.
            Console.SetOut(output);
            Host.Execute("GetCommandsFromFile: {\"URL\":\"" + server.Url + "/Content/file.txt\"}");
            Engine.RunUntilIdle(30f);
            Console.SetOut(original);
            Assert.Contains("ExternalCall: fileLoaded()", output.ToString());
            Assert.True(bundleLoadedFirst);
        }
    }

    [Fact]
    public void SignInAndWatchLiftPlanResetsTheSceneThenRunsThePlan()
    {
        HostScene.Start();
        HostScene.Run(BOX);
        using (WebStandIn server = WebStandIn.Start(DataFolder()))
        {
            // Points the lift plan request at the liftplan/get file in the data folder.
            IXTELIXSceneManager.Instance.getURL = server.Url + "/liftplan/get";
            // The wait gives the sign-in and the plan download time to finish.
            HostScene.Run("SignInAndWatchLiftPlan:", "wait 3");
        }
        // Box 101 from before is gone, so the plan reset the scene first; C9, 221 and 222 come
        // from the served plan.
        Assert.False(InJobsite("101"));
        Assert.True(InJobsite("C9"));
        Assert.True(InJobsite("221"));
        Assert.True(InJobsite("222"));
    }

    [Fact]
    public void TenEmptyLiftPlanAnswersGiveLiftplanUnavailable()
    {
        HostScene.Start();
        // The served folder is empty, so every lift plan request gets nothing back.
        using (WebStandIn server = WebStandIn.Start(TempFolder()))
        {
            IXTELIXSceneManager.Instance.getURL = server.Url + "/liftplan/get";
            // ReloadLiftPlan keeps asking until it gives up, all within the run's idle wait.
            HostScene.Run("ReloadLiftPlan:");
        }
        Assert.Equal(GameStateManager.LoginErrorCodes.LIFTPLAN_UNAVAILABLE, GameStateManager.Instance.loginErrorCode);
    }

    // An error answer is no lift plan: it is not run, and after ten tries the error code is set, as for an unreachable server.
    [Fact]
    public void FailedLiftPlanRequestsAreNotRunAndGiveAnErrorCode()
    {
        HostScene.Start();
        // The path does not exist on Host.Web, so the request gets an error answer.
        IXTELIXSceneManager.Instance.getURL = Host.Web.Url + "/Content/none.txt";
        HostScene.Run("ReloadLiftPlan:");
        Assert.Equal(GameStateManager.LoginErrorCodes.LIFTPLAN_UNAVAILABLE, GameStateManager.Instance.loginErrorCode);

        HostScene.Start();
        // The .invalid domain never resolves, so no server is reached and the network error code
        // is set instead.
        IXTELIXSceneManager.Instance.getURL = "http://unreachable.invalid/liftplan/get";
        HostScene.Run("ReloadLiftPlan:");
        Assert.Equal(GameStateManager.LoginErrorCodes.NETWORK_UNAVAILABLE, GameStateManager.Instance.loginErrorCode);
    }

    [Fact]
    public void SendFileDataPostsTheCallTextToPostUrl()
    {
        HostScene.Start();
        // A unique call text, so the post found below belongs to this test.
        string call = "OnSelection(\"" + Guid.NewGuid().ToString("N") + "\");";
        HostScene.Run("SendFileData: " + call);
        Assert.Contains(Host.Web.Posts("/liftplan/post"), p => p.Text == call);
    }

    // A quote or backslash in a value stays inside the call text's string literal, which reads back as the argument.
    [Fact]
    public void ExternalCallTextKeepsQuotesAndBackslashesInsideItsString()
    {
        HostScene.Start();
        string id = Guid.NewGuid().ToString("N");
        // The model holds quotes and a backslash, plus a unique id to find its post.
        string model = "HK \"40\" \\ " + id;
        // JsonSerializer.Serialize escapes the model so that the command line stays valid JSON.
        HostScene.Run("AddCrane: {\"ID\":\"C1\"}", "CollisionDetection: {\"craneName\":\"C1\",\"craneModel\":" + JsonSerializer.Serialize(model) + "}");
        string call = Host.Web.Posts("/liftplan/post").Select(p => p.Text).Single(t => t.Contains(id));
        // Cuts "CollisionDetected(" from the front and the closing ");" from the end, leaving the
        // string literal, which JSON reads back as the argument.
        string argument = JsonSerializer.Deserialize<string>(call.Substring("CollisionDetected(".Length, call.Length - "CollisionDetected(".Length - 2));
        Assert.Contains("\"craneModel\":\"" + model + "\"", argument);
    }

    [Fact]
    public void PlaceholderCommandsParseAndRunWithoutError()
    {
        HostScene.Start();
        // Only parsing and running these lines without an exception or error is checked.
        // EditJoystickConfig names C1, which was added just before.
        string output = HostScene.Run(BOX, "AddCrane: {\"ID\":\"C1\"}", "AddBoomMode: {}", "AddBoomConfig: {}", "AddJoystickConfig: {}",
            "EditJoystickConfig: {\"CraneID\":\"C1\"}", "SetCraneConfigs: {}", "SetCraneDescription: {}", "SetCraneDimensions: {}",
            "SetCraneGraphics: {}", "SetCraneLoadChartNotes: {}", "SetCraneWeightsParameter: {}", "EditIncrement: {}",
            "SetCurrentCrane: {}", "SelectObjectToScale: {}", "View2DObject: {}", "View3DObject: {}", "RequestNotification: {}");
        Assert.DoesNotContain("Exception", output);
        Assert.DoesNotContain("Error", output);
    }

    // V24: LoadMovie finds a booth by its Parent and plays the URL on the VideoPlayer a child of the booth holds.
    [Fact]
    public void LoadMoviePlaysOnTheBoothsVideoPlayer()
    {
        HostScene.Start();
        // Signing in and entering the expo hall bring the booths into the scene. The waits let
        // each step settle, and the map button is clicked before the movie loads.
        HostScene.Run("send LogInOnPC AutoSignIn", "wait 1", "send EXPO_HALL_Door EnterRoom", "wait 2", "click ToggleMapButton",
            "LoadMovie: {\"Parent\":\"Booth12\",\"ID\":12,\"URL\":\"https://media.example/Content/movie.mp4\"}");
        VideoPlayer player = HostScene.Find("Booth12").GetComponentInChildren<VideoPlayer>();
        Assert.Equal("https://media.example/Content/movie.mp4", player.url);
        // Playback has already started when the run returns.
        Assert.True(player.isPlaying);
    }

    // A second booth part asking for an image that is still loading and then not found is removed like the first.
    [Fact]
    public void TwoBoothPartsWithTheSameMissingImageAreBothRemoved()
    {
        HostScene.Start();
        // Both requests ask for the same missing image and differ only in the BoothObjectID
        // appended to each.
        string image = "AddBoothImage: {\"URL\":\"https://expo-content.example/Content/Conference/1/Booth/none.png\",\"BoothID\":\"Booth1\",\"BoothObjectID\":";
        HostScene.Run("send LogInOnPC AutoSignIn", "wait 1", "send EXPO_HALL_Door EnterRoom", "wait 2");
        // The backdrop exists before the image requests, so its later absence comes from them.
        Assert.NotNull(HostScene.Find("Booth1/Booth_Backdrop_Large"));
        HostScene.Run(image + "\"Booth_Table\"}", image + "\"Booth_Backdrop_Large\"}");
        // The second request arrives while the first image is still loading, and it ends the same
        // way.
        Assert.Null(HostScene.Find("Booth1/Booth_Table"));
        Assert.Null(HostScene.Find("Booth1/Booth_Backdrop_Large"));
    }
}
