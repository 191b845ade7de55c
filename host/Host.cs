// The start: loads the main scene, runs the player loop and passes on the page's, the engine's and a user's lines from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    private const float FRAME = 1f / 60f;
    private const float IDLE_CAP = 120f;
    private const int PENDING_FRAMES = 600;

    private static WebStandIn mWeb;

    public static WebStandIn Web { get { return mWeb; } }

    public static void Main()
    {
        Start();
        string line;
        while (!Engine.QuitRequested && (line = Console.In.ReadLine()) != null)
        {
            Execute(line);
        }
        Engine.RunUntilIdle(IDLE_CAP);
        Console.Out.Flush();
        mWeb.Dispose();
    }

    public static void Start()
    {
        if (mWeb == null)
        {
            mWeb = WebStandIn.Start(null, 0, true);
        }
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("STANDIN_DATA_PATH")))
        {
            Engine.DataPath = Path.Combine(Path.GetTempPath(), "virtualliftplan-data");
        }
        Directory.CreateDirectory(Application.persistentDataPath);
        Engine.SceneBuilder = SceneBuilder.Build;
        Engine.PrefabBuilder = SceneBuilder.BuildPrefab;
        SceneManager.LoadScene(SceneBuilder.MAIN_SCENE);
        Frames(3);
    }

    public static void Execute(string aLine)
    {
        string line = aLine.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return;
        }
        int space = line.IndexOf(' ');
        string word = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (word)
        {
            case "send":
                Send(rest);
                break;
            case "key":
                HoldKey(rest);
                break;
            case "trigger":
                Trigger(rest);
                break;
            case "type":
                Type(rest);
                break;
            case "click":
                Click(rest);
                break;
            case "pick":
                Pick(rest);
                break;
            case "mouse":
                string[] position = (rest + " 0").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Input.mousePosition = new Vector3(ParseFloat(position[0]), ParseFloat(position[1]), 0);
                break;
            case "axis":
                // The axis name may hold spaces ("Mouse X"); its value is the last word and stays until set again.
                int last = rest.LastIndexOf(' ');
                Input.SetAxis(rest.Substring(0, Math.Max(last, 0)), ParseFloat(rest.Substring(last + 1)));
                break;
            case "wait":
                Engine.Run(ParseFloat(rest));
                break;
            case "show":
                Console.Write(Show(rest));
                break;
            default:
                int colon = line.IndexOf(':');
                if (colon <= 0)
                {
                    Console.WriteLine("host: not understood: " + line);
                    return;
                }
                string method = line.Substring(0, colon).Trim();
                string json = line.Substring(colon + 1).Trim();
                SendTo("CommLineIn", method, json.Length == 0 ? null : json);
                break;
        }
        Frames(2);
        // A web call the line started is answered before the next line, as a page would wait for it.
        for (int i = 0; Engine.Pending > 0 && i < PENDING_FRAMES; i++)
        {
            Thread.Sleep(5);
            Engine.Step(FRAME);
        }
    }

    public static string Show(string aObject = null)
    {
        StringBuilder text = new StringBuilder();
        if (string.IsNullOrEmpty(aObject))
        {
            foreach (Transform root in Object.FindObjectsOfType<Transform>(true))
            {
                if (root.parent == null)
                {
                    Describe(root, 0, text);
                }
            }
        }
        else
        {
            GameObject target = GameObject.Find(aObject);
            if (target == null)
            {
                text.AppendLine("host: no object " + aObject);
            }
            else
            {
                Describe(target.transform, 0, text);
            }
        }
        return text.ToString();
    }

    private static void Frames(int aCount)
    {
        for (int i = 0; i < aCount; i++)
        {
            Engine.Step(FRAME);
        }
    }

    private static void Send(string aRest)
    {
        string[] parts = aRest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 2)
        {
            Console.WriteLine("host: send <object> <method> [argument]");
            return;
        }
        SendTo(parts[0], parts[1], parts.Length > 2 ? parts[2] : null);
    }

    private static void SendTo(string aObject, string aMethod, string aArgument)
    {
        GameObject target = GameObject.Find(aObject);
        if (target == null)
        {
            Console.WriteLine("host: no object " + aObject);
        }
        else if (aArgument == null)
        {
            target.SendMessage(aMethod);
        }
        else
        {
            target.SendMessage(aMethod, aArgument);
        }
    }

    private static GameObject FindOrSay(string aObject, string aUsage)
    {
        GameObject target = aObject.Length == 0 ? null : GameObject.Find(aObject);
        if (target == null)
        {
            Console.WriteLine(aObject.Length == 0 ? "host: " + aUsage : "host: no object " + aObject);
        }
        return target;
    }

    // type <object> <text>: the text a user types into the object's input field, then leaves it (value changed, end edit).
    private static void Type(string aRest)
    {
        int space = aRest.IndexOf(' ');
        GameObject target = FindOrSay(space < 0 ? aRest : aRest.Substring(0, space), "type <object> <text>");
        string text = space < 0 ? "" : aRest.Substring(space + 1);
        InputField field = target == null ? null : target.GetComponent<InputField>();
        TMPro.TMP_InputField tmpField = target == null ? null : target.GetComponent<TMPro.TMP_InputField>();
        if (field != null)
        {
            field.text = text;
            field.onEndEdit.Invoke(text);
        }
        else if (tmpField != null)
        {
            tmpField.text = text;
            tmpField.onEndEdit.Invoke(text);
        }
        else if (target != null)
        {
            Console.WriteLine("host: no input field on " + target.name);
        }
    }

    // click <object>: the left button pressed and let go over the object, as the engine's pointer events deliver it
    // (Button, Toggle, EventTrigger; OnMouseDown, OnMouseUp and OnMouseUpAsButton when it has a collider).
    private static void Click(string aObject)
    {
        GameObject target = FindOrSay(aObject, "click <object>");
        if (target != null)
        {
            Engine.PointerDown(target);
            Engine.PointerUp(target, true);
        }
    }

    // pick <object> <index>: the entry a user picks in the object's dropdown (raises onValueChanged when it changes).
    private static void Pick(string aRest)
    {
        int space = aRest.LastIndexOf(' ');
        GameObject target = FindOrSay(space < 0 ? "" : aRest.Substring(0, space), "pick <object> <index>");
        int index = (int)ParseFloat(aRest.Substring(space + 1));
        Dropdown dropdown = target == null ? null : target.GetComponent<Dropdown>();
        TMPro.TMP_Dropdown tmpDropdown = target == null ? null : target.GetComponent<TMPro.TMP_Dropdown>();
        if (dropdown != null)
        {
            dropdown.value = index;
        }
        else if (tmpDropdown != null)
        {
            tmpDropdown.value = index;
        }
        else if (target != null)
        {
            Console.WriteLine("host: no dropdown on " + target.name);
        }
    }

    // trigger <object> <OnTriggerEnter|OnTriggerExit> <other>: delivers the other object's collider as the engine would
    // (the names may hold spaces, as "IXTELIXPlayer (Local)").
    private static void Trigger(string aRest)
    {
        string[] parts = aRest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int message = Array.FindIndex(parts, aPart => aPart.StartsWith("OnTrigger"));
        GameObject target = message > 0 ? GameObject.Find(string.Join(" ", parts, 0, message)) : null;
        GameObject other = message > 0 ? GameObject.Find(string.Join(" ", parts, message + 1, parts.Length - message - 1)) : null;
        if (target == null || other == null)
        {
            Console.WriteLine("host: trigger <object> <OnTriggerEnter|OnTriggerExit> <other>");
            return;
        }
        target.SendMessage(parts[message], other.GetComponent<Collider>());
    }

    // key <KeyCode>[+<KeyCode>...] <seconds>: the keys held down together for that time.
    private static void HoldKey(string aRest)
    {
        string[] parts = aRest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        List<KeyCode> keys = new List<KeyCode>();
        foreach (string name in parts.Length < 1 ? new string[0] : parts[0].Split('+'))
        {
            KeyCode key;
            if (!Enum.TryParse(name, true, out key))
            {
                keys.Clear();
                break;
            }
            keys.Add(key);
        }
        if (keys.Count == 0)
        {
            Console.WriteLine("host: key <KeyCode>[+<KeyCode>...] <seconds>");
            return;
        }
        keys.ForEach(aKey => Input.SetKey(aKey, true));
        Engine.Run(parts.Length > 1 ? ParseFloat(parts[1]) : FRAME);
        keys.ForEach(aKey => Input.SetKey(aKey, false));
    }

    private static float ParseFloat(string aText)
    {
        float value;
        return float.TryParse(aText, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
    }

    private static void Describe(Transform aTransform, int aDepth, StringBuilder aText)
    {
        GameObject go = aTransform.gameObject;
        List<string> components = new List<string>();
        foreach (Component component in go.GetComponents<Component>())
        {
            if (component != null && !(component is Transform))
            {
                components.Add(component.GetType().Name + Text(component) + (Enabled(component) ? "" : " (disabled)"));
            }
        }
        aText.Append(new string(' ', aDepth * 2)).Append(go.name)
            .Append(go.activeSelf ? " [active]" : " [inactive]")
            .Append(" pos ").Append(Format(aTransform.position))
            .Append(" rot ").Append(Format(aTransform.eulerAngles))
            .Append(" scale ").Append(Format(aTransform.localScale))
            .Append(" {").Append(string.Join(", ", components)).AppendLine("}");
        for (int i = 0; i < aTransform.childCount; i++)
        {
            Describe(aTransform.GetChild(i), aDepth + 1, aText);
        }
    }

    private static string Text(Component aComponent)
    {
        string text = (aComponent as Text)?.text ?? (aComponent as TMPro.TMP_Text)?.text
            ?? (aComponent as InputField)?.text ?? (aComponent as TMPro.TMP_InputField)?.text;
        return text == null ? "" : " \"" + text.Replace("\n", "\\n") + "\"";
    }

    private static bool Enabled(Component aComponent)
    {
        return aComponent is Behaviour ? ((Behaviour)aComponent).enabled
            : aComponent is Renderer ? ((Renderer)aComponent).enabled
            : !(aComponent is Collider) || ((Collider)aComponent).enabled;
    }

    private static string Format(Vector3 aVector)
    {
        return "(" + Format(aVector.x) + ", " + Format(aVector.y) + ", " + Format(aVector.z) + ")";
    }

    private static string Format(float aValue)
    {
        float rounded = (float)Math.Round(aValue, 3);
        return (rounded == 0f ? 0f : rounded).ToString("0.###", CultureInfo.InvariantCulture);
    }
}
