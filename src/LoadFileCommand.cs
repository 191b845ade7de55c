/*
 * Replays a saved scene file. LoadFileParameter.fileContent is split into lines of the form "Type:
 * json"; the text before the first colon picks a factory, and each factory turns the rest into a
 * parameter object and builds the matching command, using LitJson's JsonMapper or, for object
 * lines, ParametersHelper. Execute parses once, caches the list in mCommands and runs each
 * non-null command in file order, and Undo walks that same cached list. ExecuteSceneReset is a
 * separate pass that builds only ResetScene commands, which the main pass leaves as null entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class LoadFileCommand : AbstractCommand
{
    /// <summary>
    /// Set by the as cast in the constructor; it is null when the parameter is not a
    /// LoadFileParameter, and both parse paths then throw when they read fileContent.
    /// </summary>
    public LoadFileParameter mParam;
    /// <summary>
    /// Null until the first Execute. Once set it is not rebuilt, so repeated Execute calls rerun
    /// the same command instances instead of reparsing.
    /// </summary>
    private List<AbstractCommand> mCommands;

    public LoadFileCommand(AbstractParameter aParam) : base(aParam)
    {
        mParam = aParam as LoadFileParameter;
    }

    /// <summary>
    /// Reparses fileContent on every call and keeps nothing; only ResetScene lines become commands.
    /// ResetSceneCommand starts the reset in its own constructor, so the reset begins while the
    /// list is being parsed, before the loop below, which then runs only each command's base step.
    /// </summary>
    public void ExecuteSceneReset() 
    {
        List<AbstractCommand> resetCommands = ParseCommandListForSceneReset(mParam.fileContent);

        // Colon lines of any other type leave null entries, so the null check is needed here too.
        resetCommands.ForEach((command) => 
        {
            if (command != null) 
            {
                command.Execute();
            }
        });
    }

    /// <summary>
    /// Uses the same line handling as ParseCommandList but recognises only ResetScene, so a file's
    /// reset can run without building any of its other commands.
    /// </summary>
    private List<AbstractCommand> ParseCommandListForSceneReset(string aFileContent)
    {
        List<AbstractCommand> commandList = new List<AbstractCommand>();
        // Splits on "\n" only and drops empty pieces, so "a\n\nb" gives two lines; with "\r\n"
        // endings, each line keeps its trailing "\r" in the JSON part.
        string[] lines = aFileContent.Split(new string[] { "\n" }, System.StringSplitOptions.RemoveEmptyEntries);

        foreach (var line in lines)
        {
            // Only the first colon counts, so the type name can hold no colon while the JSON after
            // it may hold any number of them.
            int colonIndex = line.IndexOf(":");
            // Lines with no colon are skipped and add no entry, unlike colon lines of an unknown
            // type, which add null.
            if (!String.IsNullOrEmpty(line) && colonIndex >= 0)
            {
                string commandType = line.Substring(0, colonIndex);
                // colonIndex + 2 skips the colon and one more character, so the format needs
                // exactly one character, normally a space, after the colon. For "ResetScene: {}"
                // colonIndex is 10 and the data is "{}" from index 12. A line that ends at the
                // colon makes Substring throw ArgumentOutOfRangeException.
                string commandData = line.Substring(colonIndex + 2);
                AbstractCommand command = null;
                switch (commandType)
                {
                    case "ResetScene":
                        command = CreateResetSceneCommand(commandData);
                        break;
                }
                // Null is added for non-ResetScene lines as well, giving one entry per colon line.
                commandList.Add(command);
            }
        }
        return commandList;
    }


    /// <summary>
    /// Builds the list only on the first call; if parsing throws, mCommands stays null and the next
    /// call parses again.
    /// </summary>
    public override void Execute()
    {
        if (mCommands == null)
        {
            mCommands = ParseCommandList(mParam.fileContent);
        }

        // Runs in file order. Commands that defer their work, such as SelectObjectCommand, may
        // finish after later commands have started; a null entry marks a line with no factory
        // here.
        mCommands.ForEach((command) =>
        {
            if (command != null)
            {
                command.Execute();
            }
        });
    }

    /// <summary>
    /// Uses the same line format as the reset parser, and each recognised type name maps to one
    /// factory. Any exception from a factory or from JSON parsing ends the parse, so no command
    /// from the file runs.
    /// </summary>
    private List<AbstractCommand> ParseCommandList(string aFileContent)
    {
        List<AbstractCommand> commandList = new List<AbstractCommand>();
        string[] lines = aFileContent.Split(new string[] {"\n"}, System.StringSplitOptions.RemoveEmptyEntries);

        foreach (var line in lines)
        {
            int colonIndex = line.IndexOf(":");
            if(!String.IsNullOrEmpty(line) && colonIndex >= 0)
            {
                string commandType = line.Substring(0, colonIndex);
                string commandData = line.Substring(colonIndex + 2);
                AbstractCommand command = null;
                // Matching is exact and case-sensitive; a name that is not listed leaves command
                // null.
                switch (commandType)
                {
                    case "AddObject":
                        command = CreateAddObjectCommand(commandData);
                        break;
                    case "EditSettings":
                        command = CreateEditSettingsCommand(commandData);
                        break;
                    case "UISettings":
                        command = CreateUICommand(commandData);
                        break;
                    case "EditObject":
                        command = CreateEditObjectCommand(commandData);
                        break;
                    case "AddCrane":
                        command = CreateAddCraneCommand(commandData);
                        break;
                    case "SetCraneColors":
                        command = CreateSetCraneColorsCommand(commandData);
                        break;
                    case "AddCraneLevel":
                        command = CreateAddCraneLevelCommand(commandData);
                        break;
                    case "EditCraneLevel":
                        command = CreateEditCraneLevelCommand(commandData);
                        break;
                    case "CompleteComplexObject":
                        command = CreateCompleteComplexCommand(commandData);
                        break;
                    // RequestNotificationCommand has an empty Execute, so these lines are parsed
                    // but have no effect when run.
                    case "RequestNotification":
                        command = CreateRequestNotificationCommand(commandData);
                        break;
                    case "ClearSubObjects":
                        command = CreateClearSubObjectsCommand(commandData);
                        break;
                    case "RemoveObject":
                        command = CreateRemoveObjectCommand(commandData);
                        break;
                    // RemoveCrane and RemoveObject both build RemoveObjectCommand. The parameter
                    // class decides whether it takes ID through ToString or strips a "C" prefix
                    // and parses a crane number.
                    case "RemoveCrane":
                        command = CreateRemoveCraneCommand(commandData);
                        break;
                    case "SelectObject":
                        command = CreateSelectObjectCommand(commandData);
                        break;
                    case "SetCurrentCrane":
                        command = CreateSetCurrentCraneCommand(commandData);
                        break;
                    case "ChangeSunPosition":
                        command = CreateSetSunPositionCommand(commandData);
                        break;
                    // SetCameraTarget shares SelectObjectParameter with SelectObject but builds
                    // SetCameraSelectionCommand, which calls ViewManager.SelectionChanged instead
                    // of assigning mSelection.
                    case "SetCameraTarget":
                        command = CreateSetCameraTargetCommand(commandData);
                        break;
                    case "SetViewMode":
                        command = CreateSetViewModeCommand(commandData);
                        break;
                    // RequestImageCapture and RequestWindowCapture read the same
                    // RequestImageParameter and differ only in the command class they build.
                    case "RequestImageCapture":
                        command = CreatePrintCommand(commandData);
                        break;
                    case "SelectObjectToScale":
                        command = CreateSelectObjectToScaleCommand(commandData);
                        break;
                    case "AddSkybox":
                        command = CreateAddSkyboxCommand(commandData);
                        break;
                    case "EditIncrement":
                        command = CreateEditIncrementCommand(commandData);
                        break;
                    case "RequestWindowCapture":
                        command = CreateWindowCaptureCommand(commandData);
                        break;
                    case "AddBoomMode":
                        command = CreateAddBoomModeCommand(commandData);
                        break;
                    case "AddBoomConfig":
                        command = CreateAddBoomConfigCommand(commandData);
                        break;

                    case "SetCabViewpoint":
                        command = SetCabViewpoint(commandData);
                        break;
                    case "CollisionDetection":
                        command = CollisionDetection(commandData);
                        break;
                    case "SetCraneDescription":
                        command = CreateCraneDescriptionCommand(commandData);
                        break;
                    case "AddJoystickConfig":
                        command = CreateAddJoystickConfigCommand(commandData);
                        break;
                    case "EditJoystickConfig":
                        command = CreateEditJoystickConfigCommand(commandData);
                        break;
                    case "AddConferenceHall":
                        command = CreateAddConferenceHallCommand(commandData);
                        break;
                    case "AddMeetingRoom":
                        command = CreateAddMeetingRoomCommand(commandData);
                        break;
                    case "AddLobby":
                        command = CreateAddLobbyCommand(commandData);
                        break;
                    case "AddBooth":
                        command = CreateAddBoothCommand(commandData);
                        break;
                    case "AddBoothImage":
                        command = CreateAddBoothImage(commandData);
                        break;
                    case "View3DObject":
                        command = CreateView3DObject(commandData);
                        break;
                    case "View2DObject":
                        command = CreateView2DObject(commandData);
                        break;
                    // ResetScene is recognised but left null here, because building a
                    // ResetSceneCommand starts a reset in its constructor; resets run only through
                    // ExecuteSceneReset.
                    case "ResetScene":
                        break;
                }
                // Unknown types also add null, so the list holds one entry per colon line.
                commandList.Add(command);
            }
        }
        return commandList;
    }
    public CabViewCommand SetCabViewpoint(string aCommandData)
    {
        CabViewParameter lCBParam = JsonMapper.ToObject<CabViewParameter>(aCommandData);
        return new CabViewCommand(lCBParam);
    }
    public CollisionDetectionCommand CollisionDetection(string aCommandData)
    {
        CollisionParameter lCDParam = JsonMapper.ToObject<CollisionParameter>(aCommandData);
        return new CollisionDetectionCommand(lCDParam);
    }
    private RequestImageCommand CreatePrintCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<RequestImageParameter>(aCommandData);
        return new RequestImageCommand(lParams);
    }

    private RequestWindowCaptureCommand CreateWindowCaptureCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<RequestImageParameter>(aCommandData);
        return new RequestWindowCaptureCommand(lParams);
    }
    private AddBoomModeCommand CreateAddBoomModeCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<AddBoomModeParameter>(aCommandData);
        return new AddBoomModeCommand(lParams);
    }
    private AddBoomConfigCommand CreateAddBoomConfigCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<AddBoomConfigParameter>(aCommandData);
        return new AddBoomConfigCommand(lParams);
    }
    private ChangeUserModeCommand CreateSetViewModeCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<UserModeParameter>(aCommandData);
        return new ChangeUserModeCommand(lParams);
    }
    private SetCameraSelectionCommand CreateSetCameraTargetCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<SelectObjectParameter>(aCommandData);
        return new SetCameraSelectionCommand(lParams);
    }
    private SelectObjectCommand CreateSelectObjectCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<SelectObjectParameter>(aCommandData);
        // Set on the parameters before the command is built, so anything reading CalledFromBrowser
        // sees true for every SelectObject line loaded here.
        lParams.CalledFromBrowser = true;
        return new SelectObjectCommand(lParams);
    }
    private SetCurrentCraneCommand CreateSetCurrentCraneCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<SelectCraneParameter>(aCommandData);
        return new SetCurrentCraneCommand(lParams);
    }
    private SetSunPositionCommand CreateSetSunPositionCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<SunPositionParameter>(aCommandData);
        return new SetSunPositionCommand(lParams);
    }
    /// <summary>
    /// A RemoveCraneParameter sends RemoveObjectCommand down its crane branch, which removes "C"
    /// and parses the rest: ID "C12" gives crane number 12, and an ID left with no digits throws
    /// FormatException there.
    /// </summary>
    private RemoveObjectCommand CreateRemoveCraneCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<RemoveCraneParameter>(aCommandData);
        return new RemoveObjectCommand(lParams);
    }
    private RemoveObjectCommand CreateRemoveObjectCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<BaseObjectSettingsParameter>(aCommandData);
        return new RemoveObjectCommand(lParams);
    }
    /// <summary>
    /// ClearSubObjects uses the same BaseObjectSettingsParameter as RemoveObject but builds
    /// ClearObjectCommand.
    /// </summary>
    private ClearObjectCommand CreateClearSubObjectsCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<BaseObjectSettingsParameter>(aCommandData);
        return new ClearObjectCommand(lParams);
    }
    private RequestNotificationCommand CreateRequestNotificationCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<RequestNotificationParameter>(aCommandData);
        return new RequestNotificationCommand(lParams);
    }

    private CompleteComplexObjectCommand CreateCompleteComplexCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<CompleteComplexObjectParameter>(aCommandData);
        return new CompleteComplexObjectCommand(lParams);
    }

    private AddCraneCommand CreateAddCraneCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<CraneParameters>(aCommandData);
        return new AddCraneCommand(lParams);
    }
    private SetCraneColors CreateSetCraneColorsCommand(string aCommandData)
    {
        // CraneColorsParameters (plural) is the class whose fields SetCraneColors reads by
        // reflection; it is not CraneColorsParameter.
        var lParams = JsonMapper.ToObject<CraneColorsParameters>(aCommandData);
        return new SetCraneColors(lParams);
    }
    private AddCraneLevel CreateAddCraneLevelCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<CraneLevelParameters>(aCommandData);
        return new AddCraneLevel(lParams);
    }

    private EditCraneLevelCommand CreateEditCraneLevelCommand (string aCommandData)
    {
        var lParams = JsonMapper.ToObject<CraneLevelParameters>(aCommandData);
        // EditCraneLevel, EditSettings, UISettings and EditObject commands also receive the raw
        // JSON text next to the parsed parameters.
        return new EditCraneLevelCommand(lParams, aCommandData);
    }

    private EditSettingsCommand CreateEditSettingsCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<Settings>(aCommandData);
        return new EditSettingsCommand(lParams, aCommandData);
    }
    private UICommands CreateUICommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<UIParameters>(aCommandData);
        return new UICommands(lParams, aCommandData);
    }
    private AddObjectCommand CreateAddObjectCommand(string aCommandData)
    {
        // AddObject and EditObject are parsed through ParametersHelper.ParseObjectParams rather
        // than a fixed JsonMapper target type.
        var lParams = ParametersHelper.ParseObjectParams(aCommandData);
        return new AddObjectCommand(lParams);
    }
    private EditObjectCommand CreateEditObjectCommand(string aCommandData)
    {
        var lParams = ParametersHelper.ParseObjectParams(aCommandData);
        return new EditObjectCommand(lParams, aCommandData);
    }

    private SelectImageToScaleCommand CreateSelectObjectToScaleCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<SelectImageParameter>(aCommandData);
        return new SelectImageToScaleCommand(lParams);
    }
    private AddSkyboxCommand CreateAddSkyboxCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<SkyboxParameter>(aCommandData);
        return new AddSkyboxCommand(lParams);
    }
    private EditIncrementCommand CreateEditIncrementCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<IncrementParameter>(aCommandData);
        return new EditIncrementCommand(lParams);
    }

    /// <summary>
    /// Reached only from ParseCommandListForSceneReset. The ResetSceneCommand constructor calls
    /// StartSceneReset, so the reset starts here, not at Execute.
    /// </summary>
    private ResetSceneCommand CreateResetSceneCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<ResetSceneParameter>(aCommandData);
        return new ResetSceneCommand(lParams);
    }

    private CraneDescriptionCommand CreateCraneDescriptionCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<CraneDescriptionParameter>(aCommandData);
        return new CraneDescriptionCommand(lParams);
    }

    private AddJoystickConfigCommand CreateAddJoystickConfigCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<AddJoystickConfigParameter>(aCommandData);
        return new AddJoystickConfigCommand(lParams);
    }  
    private EditJoystickConfigCommand CreateEditJoystickConfigCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<EditJoystickConfigParameter>(aCommandData);
        return new EditJoystickConfigCommand(lParams);
    }

    /// <summary>
    /// Undoes in the same forward order as Execute, not reversed. It needs mCommands from an
    /// earlier Execute; called before one, it throws NullReferenceException.
    /// </summary>
    public override void Undo()
    {
        mCommands.ForEach((command) => { if (command != null) command.Undo(); });
    }

    private AddConferenceHallCommand CreateAddConferenceHallCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<AddConferenceHallParameter>(aCommandData);
        return new AddConferenceHallCommand(lParams);
    }
    
    private AddMeetingRoomCommand CreateAddMeetingRoomCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<AddMeetingRoomParameter>(aCommandData);
        return new AddMeetingRoomCommand(lParams);
    }
   
    private AddLobbyCommand CreateAddLobbyCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<AddLobbyParameter>(aCommandData);
        return new AddLobbyCommand(lParams);
    }

    private AddBoothCommand CreateAddBoothCommand(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<AddBoothParameter>(aCommandData);
        return new AddBoothCommand(lParams);
    }

    private AddBoothImageCommand CreateAddBoothImage(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<AddBoothImageParameter>(aCommandData);
        return new AddBoothImageCommand(lParams);
    }

    private View3DObjectCommand CreateView3DObject(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<View3DObjectParameter>(aCommandData);
        return new View3DObjectCommand(lParams);
    }

    private View2DObjectCommand CreateView2DObject(string aCommandData)
    {
        var lParams = JsonMapper.ToObject<View2DObjectParameter>(aCommandData);
        return new View2DObjectCommand(lParams);
    }
}
