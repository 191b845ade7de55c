/*
 * Builds JSON-like strings by concatenation and sends them out of the app in two ways. One is
 * Unity's Application.ExternalCall to the hosting page; the other is JavaScript call text handed
 * to the IXTELIXSceneManager singleton's SubmitData or SubmitDataToConflux. The editing and
 * selection helpers go through ExternalCall, while the Add helpers build a single object string
 * and pass it to a CommLineIn instance. Values are inserted as they are, so quotes or braces
 * inside a name or value appear unchanged in the output.
 */
using UnityEngine;

public static class WebCallsUtil
{

    #region Editing
    public static void SettingsEdited(string paramName, string paramValue)
    {
        ExternalCall("SettingEdited", new[] { CreateParam(paramName, paramValue) });
    }

    /// <summary>
    /// Example: CreateParam("ID", "7") yields {"ID":"7"}, a complete object whose value is always
    /// quoted.
    /// </summary>
    public static string CreateParam(string paramName, string paramValue)
    {
        return "{\"" + paramName + "\":\"" + paramValue + "\"}";
    }

    /// <summary>
    /// Returns a bare key-value pair for callers to join with commas inside their own braces; this
    /// string overload quotes the value, while the int and bool overloads do not.
    /// </summary>
    public static string CreateParamNoBrackets(string paramName, string paramValue)
    {
        return "\"" + paramName + "\":\"" + paramValue + "\"";
    }

    public static string CreateParamNoBrackets(string paramName, int paramValue)
    {
        return ("\"" + paramName + "\":" + paramValue );
    }

    /// <summary>
    /// Writes True or False unquoted, exactly as C# formats booleans.
    /// </summary>
    public static string CreateParamNoBrackets(string paramName, bool paramValue)
    {
        return "\"" + paramName + "\":" + paramValue.ToString();
    }

    /// <summary>
    /// Produces the same text as CreateParam.
    /// </summary>
    public static string CreateMultiParam(string paramName, string paramValue)
    {
        return "{\"" + paramName + "\":\"" + paramValue + "\"}";
    }
    #endregion

    #region Letters and Signs

    /// <summary>
    /// Sends a single string of separate objects wrapped in an outer pair of braces, with the
    /// Setting and Value keys repeated for each flag. Example for ID 3:
    /// {{"ID":"3"},{"Setting":"ShowLength"},{"Value":"True"},... ending with }.
    /// </summary>
    public static void ObjectEdited(int ID,
        bool bShowLength,
        bool bShowWidth,
        bool bShowDepth,
        bool bShowSize,
        bool bShowDiameter)
    {
        // External edit all settings
        ExternalCall("ObjectSettingEdited",
            new[] {
                "{"+CreateParam("ID", ID.ToString()) +"," +
                CreateParam("Setting", "ShowLength") + "," + CreateParam("Value", bShowLength.ToString()) + "," +
                CreateParam("Setting", "ShowWidth") + "," + CreateParam("Value", bShowWidth.ToString()) + "," +
                CreateParam("Setting", "ShowDepth") + "," + CreateParam("Value", bShowDepth.ToString()) + "," +
                CreateParam("Setting", "ShowSize") + "," + CreateParam("Value", bShowSize.ToString()) + "," +
                CreateParam("Setting", "ShowDiameter") + "," + CreateParam("Value", bShowDiameter.ToString()) +
                "}"});
     }

    /// <summary>
    /// Flat variant with one object that has ID and each flag as its own key, e.g.
    /// {"ID":"3","ShowLength":"True",...}; the ID is quoted because it is passed through the string
    /// overload.
    /// </summary>
    public static void BoxObjectEdited(int ID,
        bool bShowLength,
        bool bShowWidth,
        bool bShowDepth)
    {
        // External edit all settings
        ExternalCall("ObjectSettingEdited",
            new[] {
                "{"+CreateParamNoBrackets("ID", ID.ToString()) +"," +
                CreateParamNoBrackets("ShowLength", bShowLength.ToString()) + "," +
                CreateParamNoBrackets("ShowWidth", bShowWidth.ToString()) + "," +
                CreateParamNoBrackets("ShowDepth", bShowDepth.ToString()) +
                "}"});
    }

    /// <summary>
    /// Same shape as BoxObjectEdited, carrying only the size and diameter flags.
    /// </summary>
    public static void CylinderObjectEdited(int ID,
        bool bShowSize,
        bool bShowDiameter)
    {
        // External edit all settings
        ExternalCall("ObjectSettingEdited",
            new[] {
                "{"+CreateParamNoBrackets("ID", ID.ToString()) +"," +
                CreateParamNoBrackets("ShowSize", bShowSize.ToString()) + "," +
                CreateParamNoBrackets("ShowDiameter", bShowDiameter.ToString()) +
                "}"});
    }

    public static void SphereObjectEdited(int ID,
        bool bShowDiameter)
    {
        // External edit all settings
        ExternalCall("ObjectSettingEdited",
            new[] {
                "{"+CreateParamNoBrackets("ID", ID.ToString()) +"," +
                CreateParamNoBrackets("ShowDiameter", bShowDiameter.ToString()) +
                "}"});
    }


    #endregion


    #region Selections
    public static void SelectObject(string ID)
    {
        ExternalCall("OnSelection", new[] { CreateParam("ID", ID) });
    }
    #endregion

    #region Utils
    /// <summary>
    /// Escapes backslashes, quotes and line terminators so the text can sit inside a JavaScript string
    /// literal, then wraps it in quotes. Example: {"ID":"7"} becomes "{\"ID\":\"7\"}". An empty
    /// input becomes "" and a null input throws on Replace.
    /// </summary>
    public static string ToLiteral(string input)
    {
        input = input.Replace("\\", "\\\\");
        input = input.Replace("\"", "\\\"");
        input = input.Replace("\r", "\\r");
        input = input.Replace("\n", "\\n");
        input = input.Replace("\u2028", "\\u2028");
        input = input.Replace("\u2029", "\\u2029");

        input = "\"" + input + "\"";

        return input;
    }

    /// <summary>
    /// Sends the arguments twice: once as objects through Application.ExternalCall, then as the
    /// text functionName(arg1,arg2); built here and passed to SubmitData. A string array passed as
    /// the params array supplies one argument per element, and no element may be null because
    /// GetType is called on each. Example: SelectObject("5") produces the text
    /// OnSelection("{\"ID\":\"5\"}");.
    /// </summary>
    public static void ExternalCall(string functionName, params object[] args)
    {
        Application.ExternalCall(functionName, args);
        string jsCall = functionName + "(";

        for (int i = 0; i < args.Length; i++)
        {
            string argToLiteral = "";
            // Checks the exact type, so only string arguments are escaped; for any other type
            // argToLiteral stays empty and the branches below append the raw ToString value.
            if(args[i].GetType() == typeof(string))
                argToLiteral = ToLiteral(args[i].ToString());

            if (i < args.Length - 1)
            {
                if (string.IsNullOrEmpty(argToLiteral))
                {
                    jsCall += args[i] + ",";
                }
                else
                {
                    jsCall += argToLiteral + ",";
                }
            }
            else
            {
                if (string.IsNullOrEmpty(argToLiteral))
                {
                    jsCall += args[i];
                }
                else
                {
                    jsCall += argToLiteral;
                }
            }
        }
        jsCall += ");";

        IXTELIXSingleton<IXTELIXSceneManager>.Instance.SubmitData(jsCall);
    }

    /// <summary>
    /// Builds the call text exactly as ExternalCall does, but hands it to SubmitDataToConflux
    /// together with url.
    /// </summary>
    public static void ExternalCallToConflux(string functionName, string url, params object[] args)
    {
        Application.ExternalCall(functionName, args);
        string jsCall = functionName + "(";

        for (int i = 0; i < args.Length; i++)
        {
            string argToLiteral = "";
            if (args[i].GetType() == typeof(string))
                argToLiteral = ToLiteral(args[i].ToString());

            if (i < args.Length - 1)
            {
                if (string.IsNullOrEmpty(argToLiteral))
                {
                    jsCall += args[i] + ",";
                }
                else
                {
                    jsCall += argToLiteral + ",";
                }
            }
            else
            {
                if (string.IsNullOrEmpty(argToLiteral))
                {
                    jsCall += args[i];
                }
                else
                {
                    jsCall += argToLiteral;
                }
            }
        }
        jsCall += ");";

        IXTELIXSingleton<IXTELIXSceneManager>.Instance.SubmitDataToConflux(jsCall, url);
    }

    /// <summary>
    /// Example: CraneEdited(2, "Boom", "45") sends {"ID":"2","Boom":"45"}.
    /// </summary>
    public static void CraneEdited(int ID, string paramName, string value)
    {
        ExternalCall("CraneEdited",
            new[] { "{" + CreateParamNoBrackets("ID", ID.ToString()) + "," + CreateParamNoBrackets(paramName, value) + "}" });
    }

    public static void EditCarrier(string value)
    {

    }

    public static void EditSwing(string value)
    {

    }

    public static void EditBoom(string value)
    {

    }

    public static void EditLuffing(string value)
    {

    }

    public static void EditLoadY(string value)
    {

    }

    /// <summary>
    /// The Add helpers build one object string and hand it straight to the matching CommLineIn
    /// method, with int values unquoted and string values quoted. Example: AddLobby(c, "Root", 4,
    /// "x", 2) passes {"Parent":"Root","ID":4,"URL":"x","Version":2}.
    /// </summary>
    public static void AddConferenceHall(CommLineIn mCommandLineIn, string Parent, int id, string url, int version)
    {
        mCommandLineIn.AddConferenceHall(
                "{" +
                    CreateParamNoBrackets("Parent", Parent) + "," +
                    CreateParamNoBrackets("ID", id) + "," +
                    CreateParamNoBrackets("URL", url) + "," +
                    CreateParamNoBrackets("Version", version) +
                "}");
    }

    public static void AddMeetingRoom(CommLineIn mCommandLineIn, string Parent, int id, string url, int version)
    {
        mCommandLineIn.AddMeetingRoom(
                "{" +
                    CreateParamNoBrackets("Parent", Parent) + "," +
                    CreateParamNoBrackets("ID", id) + "," +
                    CreateParamNoBrackets("URL", url) + "," +
                    CreateParamNoBrackets("Version", version) +
                "}");
    }

    public static void AddLobby(CommLineIn mCommandLineIn, string Parent, int id, string url, int version)
    {
        mCommandLineIn.AddLobby(
                "{" +
                    CreateParamNoBrackets("Parent", Parent) + "," +
                    CreateParamNoBrackets("ID", id) + "," +
                    CreateParamNoBrackets("URL", url) + "," +
                    CreateParamNoBrackets("Version", version) +
                "}");
    }

    public static void AddBooth(CommLineIn mCommandLineIn, string Parent, int id, int boothType, int version)
    {
        mCommandLineIn.AddBooth(
                "{" +
                    CreateParamNoBrackets("Parent", Parent) + "," +
                    CreateParamNoBrackets("ID", id) + "," +
                    CreateParamNoBrackets("BoothType", boothType) + "," +
                    CreateParamNoBrackets("Version", version) +
                "}");
    }

    /// <summary>
    /// isLocal is written as an unquoted int, while boothID and boothObjectID are quoted strings.
    /// </summary>
    public static void AddBoothImage(CommLineIn mCommandLineIn, string Parent, string url, int version, string boothID, string boothObjectID, int isLocal = 0)
    {
        mCommandLineIn.AddBoothImage(
                "{" +
                    CreateParamNoBrackets("Parent", Parent) + "," +
                    CreateParamNoBrackets("URL", url) + "," +
                    CreateParamNoBrackets("Version", version) + "," +
                    CreateParamNoBrackets("BoothID", boothID) + "," +
                    CreateParamNoBrackets("BoothObjectID", boothObjectID) + "," +
                    CreateParamNoBrackets("IsLocal", isLocal) +
                "}");
         
    }

    public static void LoadMovie(CommLineIn mCommandLineIn, string Parent, int id, string url, int version)
    {
        mCommandLineIn.LoadMovie(
                "{" +
                    CreateParamNoBrackets("Parent", Parent) + "," +
                    CreateParamNoBrackets("ID", id) + "," +
                    CreateParamNoBrackets("URL", url) + "}");
    }

    /// <summary>
    /// Builds an endpoint path ending in the booth ID and then the client ID, and logs it. It then
    /// submits an AddToSwagBag call whose only argument is an empty string, so the call text is
    /// AddToSwagBag(""); and the path travels as the url.
    /// </summary>
    public static void SwagBag(int clientID, int boothID)
    {
        string url = "https://www.events.example/api/swagbag/1/" + boothID.ToString() + "/" + clientID.ToString();
        Debug.Log(url);
        ExternalCallToConflux("AddToSwagBag", url, new[] { "" });
    }

    /// <summary>
    /// Follows the same pattern for booth visits, so the booth and client IDs reach the service
    /// only through the url, not through the call text.
    /// </summary>
    public static void BoothVisit(int clientID, int boothID)
    {
        string url = "https://www.events.example/api/boothvisit/1/" + boothID.ToString() + "/" + clientID.ToString();
        Debug.Log(url);
        ExternalCallToConflux("BoothVisit", url, new[] { "" });
    }

    #endregion

}
