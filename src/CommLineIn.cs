/*
 * Turns each string argument, mostly JSON, into a typed parameter object with LitJson, wraps it in
 * a command object and hands it to the Commander singleton cached in Start. A second group of
 * methods gets command scripts over HTTP or from a local file and rewrites their call syntax into
 * the form LoadFileCommand reads. It then runs them, in some paths polling AssetLoader until
 * loading ends. Other coroutines download booth layouts into RoomLoader and post data either to
 * the scene manager's URL or to a URL the caller passes in. The lift-plan fetch retries up to ten
 * failed attempts before it records a login error code in GameStateManager.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.Networking;
using System.IO;

public class CommLineIn : MonoBehaviour
{
    /// <summary>
    /// Set in Start. Every handler except EditObject dereferences it directly, so a call that
    /// arrives before Start has run throws a NullReferenceException. The two download loops also
    /// test it for null.
    /// </summary>
    private Commander mCommander;
    /// <summary>
    /// Holds the most recent lift-plan or booth-layout coroutine so OnDestroy can stop it. Both
    /// kinds share this one handle, so only the one started last is stopped. SearchForFile starts
    /// GetRequest without storing it here.
    /// </summary>
    Coroutine getRequestCo = null;
    /// <summary>
    /// Exit flag for GetRequest's loop. It becomes true once one non-empty response has been
    /// executed. SignInAndWatchLiftPlan and ReloadLiftPlan reset it to false so that a new fetch
    /// actually runs.
    /// </summary>
    bool vrSceneLoadedFromWebsite = false;
    /// <summary>
    /// Becomes true when a booth-layout response has been passed to LoadBoothData, and nothing in
    /// this class resets it. Any later GetLoadBoothLayout therefore skips its download loop.
    /// </summary>
    bool boothsLoaded = false;

    void Start()
    {
        mCommander = Commander.Instance;
        // Calls Initialize only when the Initialized flag shows it has not run yet.
        if (!JsonUtil.Initialized)
            JsonUtil.Initialize();
    }

    #region Object Methods
    //usually called to set to some state, for instance all the crane values and ui stuff.
    public void EditSettings(string aParams)
    {
        // EditCrane below does exactly the same thing. Both pass the raw JSON to
        // EditSettingsCommand alongside the parsed Settings.
        Settings settings = JsonMapper.ToObject<Settings>(aParams);
        EditSettingsCommand command = new EditSettingsCommand(settings, aParams);
        mCommander.ExecuteCommand(command);
    }

    public void UISettings(string aParams)
    {
        UIParameters settings = JsonMapper.ToObject<UIParameters>(aParams);
        UICommands command = new UICommands(settings, aParams);
        mCommander.ExecuteCommand(command);
    }

    public void EditCrane(string aParams)
    {
        Settings settings = JsonMapper.ToObject<Settings>(aParams);
        EditSettingsCommand command = new EditSettingsCommand(settings, aParams);
        mCommander.ExecuteCommand(command);
    }

    public void AddObject(string aParams)
    {
        //Load the object
        AddObjectCommand command = new AddObjectCommand(ParametersHelper.ParseObjectParams(aParams));
        // The parameters come from ParametersHelper.ParseObjectParams rather than JsonMapper.
        // EditObject, ClearSubObjects and RemoveObject use the same parser.
        mCommander.ExecuteCommand(command);
    }

    public void SelectObjectToScale(string aParams)
    {
        SelectImageToScaleCommand command = new SelectImageToScaleCommand(JsonMapper.ToObject<SelectImageParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void EditObject(string aParams)
    {
        EditObjectCommand command = new EditObjectCommand(ParametersHelper.ParseObjectParams(aParams), aParams);
        // This is the only handler that recovers when it is called before Start has cached the
        // Commander. The parse above still runs first, so a parse error throws either way.
        if (mCommander == null)
        {
            mCommander = Commander.Instance;
        }
        mCommander.ExecuteCommand(command);
    }

    public void ClearSubObjects(string aParams)
    {
        ClearObjectCommand command = new ClearObjectCommand(ParametersHelper.ParseObjectParams(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void CompleteComplexObject(string aParams)
    {
        CompleteComplexObjectCommand command = new CompleteComplexObjectCommand(JsonMapper.ToObject<CompleteComplexObjectParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void CollisionDetection(string aParams)
    {
        CollisionDetectionCommand command = new CollisionDetectionCommand(JsonMapper.ToObject<CollisionParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void SetViewMode(string aParams)
    {
        ChangeUserModeCommand command = new ChangeUserModeCommand(JsonMapper.ToObject<UserModeParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void SetCabViewpoint(string aParams)
    {
        CabViewCommand command = new CabViewCommand(JsonMapper.ToObject<CabViewParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

	public void ShowJobsite(string aParams)
	{
        ShowJobsiteCommand command = new ShowJobsiteCommand(JsonMapper.ToObject<ShowJobsiteParameter>(aParams));
        mCommander.ExecuteCommand(command);
	}

    public void RemoveObject(string aParams)
    {
        RemoveObjectCommand command = new RemoveObjectCommand(ParametersHelper.ParseObjectParams(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void RemoveCrane(string aParams)
    {
        // Builds the same RemoveObjectCommand as RemoveObject, but from a RemoveCraneParameter, so
        // that command is constructed from either parameter type.
        RemoveObjectCommand command = new RemoveObjectCommand(JsonMapper.ToObject<RemoveCraneParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void AddCraneLevel(string aParams)
    {
        AddCraneLevel command = new AddCraneLevel(JsonMapper.ToObject<CraneLevelParameters>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void EditCraneLevel(string aParams)
    {
        EditCraneLevelCommand command = new EditCraneLevelCommand(JsonMapper.ToObject<CraneLevelParameters>(aParams), aParams);
        mCommander.ExecuteCommand(command);
    }

    public void AddCrane(string aParams)
    {
        AddCraneCommand command = new AddCraneCommand(JsonMapper.ToObject<CraneParameters>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void ChangeSunPosition(string aParams)
    {
        SetSunPositionCommand command = new SetSunPositionCommand(JsonMapper.ToObject<SunPositionParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void SelectObject(string aParams)
    {
        SelectObjectParameter parameter = JsonMapper.ToObject<SelectObjectParameter>(aParams);
        // Flags the selection as coming from the browser before it runs, so SelectObjectCommand
        // can tell it apart from selections created with the flag left at its default.
        parameter.CalledFromBrowser = true;
        SelectObjectCommand command = new SelectObjectCommand(parameter);
        mCommander.ExecuteCommand(command);
    }

    public void AddSkybox(string aParams)
    {
        AddSkyboxCommand command = new AddSkyboxCommand(JsonMapper.ToObject<SkyboxParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void EditIncrement(string aParams)
    {
        EditIncrementCommand command = new EditIncrementCommand(JsonMapper.ToObject<IncrementParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }
    #endregion

    #region Camera Methods
    public void TakeSnapshot(string aParams)
    {
        // Skips the Commander and calls the ScreenShot singleton directly. Only PostUrl is read
        // from the parsed parameters.
        ScreenShot.Instance.TakeSnapshot(JsonMapper.ToObject<RequestImageParameter>(aParams).PostUrl);
    }

    public void SetCameraTarget(string aParams)
    {
        SetCameraSelectionCommand command = new SetCameraSelectionCommand(JsonMapper.ToObject<SelectObjectParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }
    #endregion

    #region Scene Methods
    public void SetCurrentCrane(string aParams)
    {
        SetCurrentCraneCommand command = new SetCurrentCraneCommand(JsonMapper.ToObject<SelectCraneParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void SaveScene(string aParams)
    {
        // The raw string goes straight to SceneSerializer, with no parsing or command object.
        // LoadScene below does the same.
        SceneSerializer.Instance.Serialize(aParams);
    }

    public void LoadScene(string aParams)
    {
        SceneSerializer.Instance.Deserialize(aParams);
    }
    public void ResetScene(string aParams)
    {
        ResetSceneCommand command = new ResetSceneCommand(JsonMapper.ToObject<ResetSceneParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }
    #endregion
    #region Confex Methods

    public void AddConferenceHall(string aParams)
    {
        AddConferenceHallCommand command = new AddConferenceHallCommand(JsonMapper.ToObject<AddConferenceHallParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void AddMeetingRoom(string aParams)
    {
        AddMeetingRoomCommand command = new AddMeetingRoomCommand(JsonMapper.ToObject<AddMeetingRoomParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void AddLobby(string aParams)
    {
        AddLobbyCommand command = new AddLobbyCommand(JsonMapper.ToObject<AddLobbyParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void LoadMovie(string aParams)
    {
        LoadMovieCommand command = new LoadMovieCommand(JsonMapper.ToObject<LoadMovieParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    #endregion

    #region Booth Methods

    public void AddBooth(string aParams)
    {
        AddBoothCommand command = new AddBoothCommand(JsonMapper.ToObject<AddBoothParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }
    public void AddBoothImage(string aParams)
    {
        AddBoothImageCommand command = new AddBoothImageCommand(JsonMapper.ToObject<AddBoothImageParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    #endregion

    #region File Handling

    public void View3DObject(string aParams)
    {
        View3DObjectCommand command = new View3DObjectCommand(JsonMapper.ToObject<View3DObjectParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void View2DObject(string aParams)
    {
        View2DObjectCommand command = new View2DObjectCommand(JsonMapper.ToObject<View2DObjectParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }


    public void GetCommandsFromFile(string aParams)
    {
        LoadFileParameter fileParams = JsonMapper.ToObject<LoadFileParameter>(aParams);
        // Only the URL matters here. DoFileLoading downloads the content later and fills
        // fileContent itself.
        StartCoroutine(DoFileLoading(fileParams));
    }

    public void ExecuteBatch(string aParams)
    {
        LoadFileParameter fileParams = new LoadFileParameter();
        // The script text arrives inline instead of through a URL. Only HTML character entities
        // are decoded: no call-syntax conversion is applied, and no fileLoaded notification
        // follows.
        fileParams.fileContent = aParams.DecodeHtmlChars();
        StartCoroutine(DoBatchExecution(fileParams));
    }

    IEnumerator DoBatchExecution(LoadFileParameter aParams)
    {
        LoadFileCommand loadFile = new LoadFileCommand(aParams);
        mCommander.ExecuteCommand(loadFile);
        // Polls every 0.2 s until AssetLoader reports that it is no longer loading. Nothing
        // follows the loop, so the coroutine simply ends once assets finish.
        while (AssetLoader.Instance.IsLoading)
        {
            yield return new WaitForSeconds(0.2f);
        }
    }

    #endregion

    #region Websocket commands

	public void RequestImageCapture(string aParams)
	{
	    RequestImageCommand command = new RequestImageCommand(JsonMapper.ToObject<RequestImageParameter>(aParams));
        mCommander.ExecuteCommand(command);
	}

    public void RequestWindowCapture(string aParams)
    {
        RequestWindowCaptureCommand command = new RequestWindowCaptureCommand(JsonMapper.ToObject<RequestImageParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void AddBoomMode(string aParams)
    {
        AddBoomModeCommand command = new AddBoomModeCommand(JsonMapper.ToObject<AddBoomModeParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void AddBoomConfig(string aParams)
    {
        AddBoomConfigCommand command = new AddBoomConfigCommand(JsonMapper.ToObject<AddBoomConfigParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }
    #endregion

    #region Crane config setting
    public void SetCraneColors(string aParams)
    {
        SetCraneColors command = new SetCraneColors(JsonMapper.ToObject<CraneColorsParameters>(aParams));
        mCommander.ExecuteCommand(command);
    }
	
    public void SetCraneConfigs(string aParams)
    {
        CraneConfigsCommand command = new CraneConfigsCommand(JsonMapper.ToObject<CraneConfigsParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void SetCraneDescription(string aParams)
    {
        CraneDescriptionCommand command = new CraneDescriptionCommand(JsonMapper.ToObject<CraneDescriptionParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void SetCraneDimensions(string aParams)
    {
        CraneDimensionsCommand command = new CraneDimensionsCommand(JsonMapper.ToObject<CraneDimensionsParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void SetCraneGraphics(string aParams)
    {
        CraneGraphicsCommand command = new CraneGraphicsCommand(JsonMapper.ToObject<CraneGraphicsParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void SetCraneLoadChartNotes(string aParams)
    {
        CraneLoadChartNotesCommand command = new CraneLoadChartNotesCommand(JsonMapper.ToObject<CraneLoadChartNotesParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

    public void SetCraneWeightsParameter(string aParams)
    {
        CraneWeightsCommand command = new CraneWeightsCommand(JsonMapper.ToObject<CraneWeightsParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }

	public void AddJoystickConfig(string aParams)
	{
        AddJoystickConfigCommand command = new AddJoystickConfigCommand(JsonMapper.ToObject<AddJoystickConfigParameter>(aParams));
        mCommander.ExecuteCommand(command);
	}

    public void EditJoystickConfig(string aParams)
    {
        EditJoystickConfigCommand command = new EditJoystickConfigCommand(JsonMapper.ToObject<EditJoystickConfigParameter>(aParams));
        mCommander.ExecuteCommand(command);
    }
    #endregion

    IEnumerator DoFileLoading(LoadFileParameter aParams)
    {
        WWW fileLoader = new WWW(aParams.URL);
        yield return fileLoader;
        // On a download error the message is logged and the coroutine stops, so no command runs
        // and the host gets no notification.
        if (fileLoader.error != null)
        {
            Debug.Log(fileLoader.error);
            yield break;
        }
        // Downloaded files use the file-specific conversion, which removes every backslash. The
        // web conversion only unescapes quotes.
        aParams.fileContent = ConvertFileCommandsToReadableFormat(fileLoader.text);
        LoadFileCommand loadFile = new LoadFileCommand(aParams);
        mCommander.ExecuteCommand(loadFile);
        while (AssetLoader.Instance.IsLoading)
        {
            yield return new WaitForSeconds(0.2f);
        }
        // The host hears fileLoaded only after AssetLoader has finished, not just after the
        // commands were dispatched.
        WebCallsUtil.ExternalCall("fileLoaded");
    }

    public void RequestNotification(string aParams)
    {
        RequestNotificationParameter param = JsonMapper.ToObject<RequestNotificationParameter>(aParams);
    }

    public void LoadFromFile()
    {
        // Reads data.json from persistentDataPath and does nothing if the file is missing. It uses
        // the web conversion and calls Execute directly, without going through the Commander.
        string filePath = System.IO.Path.Combine(Application.persistentDataPath, "data.json");
        if (System.IO.File.Exists(filePath))
        {
            string fileContent = System.IO.File.ReadAllText(filePath);
            LoadFileParameter parameter = new LoadFileParameter() { URL = "", fileContent = ConvertWebCommandsToReadableFormat(fileContent) };
            LoadFileCommand testLoad = new LoadFileCommand(parameter);
            testLoad.Execute();
        }
    }


    /// <summary>
    /// Trace for the input mCommandLineIn.AddObject("{\"a\":1}"); — dropping the prefix gives
    /// AddObject("{\"a\":1}"); — replacing (" gives AddObject: {\"a\":1}"); — removing backslashes
    /// gives AddObject: {"a":1}"); — and the final replace ends the call with a space, giving
    /// AddObject: {"a":1} followed by a space. Backslashes inside JSON values are removed as well.
    /// </summary>
    string ConvertFileCommandsToReadableFormat(string fileContent)
    {
        fileContent = fileContent.Replace("mCommandLineIn.", "");
        fileContent = fileContent.Replace("(\"", ": ");
        fileContent = fileContent.Replace("\\", "");
        fileContent = fileContent.Replace("\");", " ");
        return fileContent;
    }

    public void SearchForFile()
    {
        StartCoroutine(GetRequest());
    }

    public void SignInAndWatchLiftPlan()
    {
        vrSceneLoadedFromWebsite = false;
        // The coroutine is stored so OnDestroy can stop it. ReloadLiftPlan below does the same
        // work.
        getRequestCo = StartCoroutine(GetRequest());
    }

    public void ReloadLiftPlan()
    {
        vrSceneLoadedFromWebsite = false;
        getRequestCo = StartCoroutine(GetRequest());
    }

    void OnDestroy()
    {
        if (getRequestCo != null)
        {
            StopCoroutine(getRequestCo);
        }
    }

    IEnumerator GetRequest()
    {
        int tries = 0;
        // Each pass reads getURL again and issues a new GET. A retry starts as soon as the
        // previous response arrives, with no wait in between.
        while (mCommander != null && !vrSceneLoadedFromWebsite)
        {
            string uri = IXTELIXSceneManager.Instance.getURL;
            using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
            {
                // Request and wait for the desired page.
                yield return webRequest.SendWebRequest();

                if (!webRequest.isNetworkError)
                {
                    string result = webRequest.downloadHandler.text;
                    // An HTTP error status, an empty body or a body of only "\r\n" counts as a
                    // failed attempt. Only a body that passes all three checks is run as a script.
                    if (!webRequest.isHttpError && !string.IsNullOrEmpty(result) && result != "\r\n")
                    {

                        LoadFileParameter parameter = new LoadFileParameter();
                        parameter.URL = "";
                        parameter.fileContent = ConvertWebCommandsToReadableFormat(result);
                        LoadFileCommand loadFile = new LoadFileCommand(parameter);

                        // If "ResetScene" appears anywhere in the script, the scene reset runs
                        // first and the coroutine waits 2 seconds. Only then does the full script
                        // execute, directly rather than through the Commander.
                        if (parameter.fileContent.Contains("ResetScene"))
                        {
                            loadFile.ExecuteSceneReset();
                            yield return new WaitForSeconds(2);
                        }

                        loadFile.Execute();

                        // Setting this ends the loop, so each start of GetRequest loads at most
                        // one response.
                        vrSceneLoadedFromWebsite = true;
                    }
                    else
                    {
                        // Network failures and unusable responses add to the same counter. For
                        // example, six network errors followed by four empty bodies record
                        // LIFTPLAN_UNAVAILABLE, because the kind of the tenth failure decides the
                        // code.
                        if (++tries >= 10)
                        {
                            GameStateManager.Instance.loginErrorCode = GameStateManager.LoginErrorCodes.LIFTPLAN_UNAVAILABLE;
                            break;
                        }
                    }

                }
                else if (++tries >= 10)
                {
                    GameStateManager.Instance.loginErrorCode = GameStateManager.LoginErrorCodes.NETWORK_UNAVAILABLE;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Trace for the input mCommandLineIn.AddObject("{\"a\":1}");\r\n — dropping carriage returns
    /// and the prefix gives AddObject("{\"a\":1}");\n — turning ("{ into : { gives AddObject:
    /// {\"a\":1}");\n — dropping "); gives AddObject: {\"a\":1}\n — unescaping \" gives AddObject:
    /// {"a":1}. Only arguments that begin with { get the colon form.
    /// </summary>
    string ConvertWebCommandsToReadableFormat(string fileContent)
    {
        fileContent = fileContent.Replace("\r", "");
        fileContent = fileContent.Replace("mCommandLineIn.", "");
        fileContent = fileContent.Replace("(\"{", ": {");
        fileContent = fileContent.Replace("\");", "");
        fileContent = fileContent.Replace("\\\"", "\"");
        return fileContent;
    }

    public void SendFileData(string cmdData)
    {
        StartCoroutine(Upload(cmdData));
    }

    IEnumerator Upload(string cmdData)
    {
        // If postURL is empty the post is skipped silently. A failure is only logged and never
        // reported back to the caller.
        string url = IXTELIXSceneManager.Instance.postURL;
        if (!string.IsNullOrEmpty(url))
        {
            using (UnityWebRequest www = UnityWebRequest.Post(url, cmdData))
            {
                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    Debug.Log("Web Post: " + cmdData);
                }
            }
        }
    }
    #region Booth loading from URL
    public void LoadBoothLayout(string url)
    {
        // Overwrites the same handle that the lift-plan fetch uses.
        getRequestCo = StartCoroutine(GetLoadBoothLayout(url));
    }

    public void LoadBoothData(string aParams)
    {
        List<BoothConfig> boothConfigs;
        boothConfigs = JsonMapper.ToObject<List<BoothConfig>>(aParams);
        // Replaces RoomLoader's whole list. GetLoadBoothLayout checks this list's Count to decide
        // whether to stop.
        RoomLoader.Instance.boothConfigs = boothConfigs;
    }

    IEnumerator GetLoadBoothLayout(string url)
    {

         // Waits one frame at a time until Start has set mCommander, because the loop below
         // depends on it being non-null.
         while (mCommander == null)
            {
                yield return null;
            }

        while (mCommander != null && !boothsLoaded)
        {
            string uri = url;
            using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
            {
                // Booth configs that already exist, for example from an earlier LoadBoothData
                // call, end the loop before and after the request, so they are never overwritten.
                if (RoomLoader.Instance.boothConfigs.Count > 0) { break; }
                yield return webRequest.SendWebRequest();
                if (RoomLoader.Instance.boothConfigs.Count > 0) { break; }
                // The last path segment is used only as a log label. For example,
                // …/layouts/booths.json is logged as booths.json.
                string[] pages = uri.Split('/');
                Debug.Log("Loading Booth File");
                int page = pages.Length - 1;
                // A network error or an empty body leaves boothsLoaded false, so the loop
                // immediately requests the same URL again.
                if (webRequest.isNetworkError)
                {
                    Debug.Log(pages[page] + ": Error: " + webRequest.error);
                }
                else
                {
                    string result = webRequest.downloadHandler.text;
                    if (!string.IsNullOrEmpty(result) && result != "\r\n")
                    {
                        LoadFileParameter parameter = new LoadFileParameter();
                        parameter.URL = "";
                        parameter.fileContent = result;
                        boothsLoaded = true;
                        // The body goes through unconverted and is parsed as a JSON list of
                        // BoothConfig.
                        LoadBoothData(result);
                        Debug.Log("Loading Booth Contents");
                    }

                }
            }
        }
    }
        #endregion

        public void SendFileDataToConflux(string cmdData, string url)
    {
        StartCoroutine(UploadToConflux(cmdData, url));
    }

    IEnumerator UploadToConflux(string cmdData, string url)
    {
        // Works like Upload, except the caller supplies the target URL. An empty URL skips the
        // post silently.
        if (!string.IsNullOrEmpty(url))
        {
            using (UnityWebRequest www = UnityWebRequest.Post(url, cmdData))
            {
                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.Log(www.error);
                }
                else
                {
                    Debug.Log("Web Post: " + cmdData);
                }
            }
        }
    }
}
