// The start: loads the main scene, runs the player loop and passes on the page's, the engine's and a user's lines from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the program from standard input. Start makes the web helper, points the engine's scene
/// and prefab builders at SceneBuilder and loads the main scene. Main then hands each line to
/// Execute until input ends or the engine asks to quit. Execute splits a line into a command word
/// and its rest, and either acts on objects found by name (messages, clicks, typing, keys, buttons,
/// pointer moves, reads) or sends a "method: json" line to the CommLineIn object. After each line
/// it steps a couple of frames, then keeps stepping while web calls are pending; mPointed carries
/// the pointed object from one point command to the next.
/// </summary>
public static class Host
{
    /// <summary>
    /// One frame's time, 1/60 s; Frames, the pending-call loop and HoldKey step the engine by it,
    /// and a key or button given no seconds is held this long.
    /// </summary>
    private const float FRAME = 1f / 60f;
    /// <summary>
    /// The cap handed to Engine.RunUntilIdle once input has ended.
    /// </summary>
    private const float IDLE_CAP = 120f;
    /// <summary>
    /// Most steps Execute takes while web calls are pending; with the 5 ms sleep before each, that
    /// is up to 600 × 5 ms = 3 s of sleeping and 10 s of engine time at FRAME.
    /// </summary>
    private const int PENDING_FRAMES = 600;

    /// <summary>
    /// Made once by Start and disposed by Main after the last line.
    /// </summary>
    private static WebStandIn mWeb;
    /// <summary>
    /// The object the pointer rests on after the last point command, or null; Point passes it as
    /// the one being left.
    /// </summary>
    private static GameObject mPointed;

    /// <summary>
    /// Null until Start has run.
    /// </summary>
    public static WebStandIn Web { get { return mWeb; } }

    /// <summary>
    /// Lines are read until input ends or the engine asks to quit; the engine then runs until idle,
    /// so work the last line began can finish before output is flushed and the web helper disposed.
    /// </summary>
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

    /// <summary>
    /// Calling it again makes no second web helper, since mWeb is checked first.
    /// </summary>
    public static void Start()
    {
        if (mWeb == null)
        {
            mWeb = WebStandIn.Start(null, 0, true);
        }
        // The data path moves under the system temp folder only when STANDIN_DATA_PATH is unset or
        // empty; otherwise Engine.DataPath is not set here.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("STANDIN_DATA_PATH")))
        {
            Engine.DataPath = Path.Combine(Path.GetTempPath(), "virtualliftplan-data");
        }
        // The persistent data folder exists before the scene loads, so code that writes there at
        // start finds it.
        Directory.CreateDirectory(Application.persistentDataPath);
        // The builders are hooked up before LoadScene, so the load can call them for the main
        // scene's objects and for any prefab it asks for.
        Engine.SceneBuilder = SceneBuilder.Build;
        Engine.PrefabBuilder = SceneBuilder.BuildPrefab;
        SceneManager.LoadScene(SceneBuilder.MAIN_SCENE);
        // Three frames let the new scene's Awake and Start run before the first input line.
        Frames(3);
    }

    /// <summary>
    /// Blank lines and lines starting with # are skipped; the first word picks the command and the
    /// trimmed rest is its argument, so "click OkButton 2" gives word "click" and rest "OkButton
    /// 2".
    /// </summary>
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
            case "point":
                Point(rest);
                break;
            case "button":
                // The named input button (Input.GetButton) held down for that time.
                int split = rest.LastIndexOf(' ');
                string button = split < 0 ? rest : rest.Substring(0, split);
                Input.SetButton(button, true);
                Engine.Run(split < 0 ? FRAME : ParseFloat(rest.Substring(split + 1)));
                Input.SetButton(button, false);
                break;
            case "other":
                // Another client in the current room instantiates the prefab there.
                string[] other = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Fewer than four words prints the usage; words after z are ignored and unparsable
                // numbers read as 0.
                if (other.Length < 4)
                {
                    Console.WriteLine("host: other <prefab> <x> <y> <z>");
                    return;
                }
                PhotonNetwork.InstantiateAsOtherClient(other[0], new Vector3(ParseFloat(other[1]), ParseFloat(other[2]), ParseFloat(other[3])), Quaternion.identity);
                break;
            case "get":
                Console.WriteLine(Get(rest));
                break;
            case "mouse":
                // The added 0 supplies a missing y, so "mouse 100" puts the pointer at (100, 0); z
                // is always 0.
                string[] position = (rest + " 0").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Input.mousePosition = new Vector3(ParseFloat(position[0]), ParseFloat(position[1]), 0);
                break;
            case "axis":
                // The axis name may hold spaces ("Mouse X"); its value is the last word and stays until set again.
                int last = rest.LastIndexOf(' ');
                // With no space, Math.Max makes the name empty and the whole rest is read as the
                // value.
                Input.SetAxis(rest.Substring(0, Math.Max(last, 0)), ParseFloat(rest.Substring(last + 1)));
                break;
            case "wait":
                // An unparsable time reads as 0.
                Engine.Run(ParseFloat(rest));
                break;
            case "show":
                Console.Write(Show(rest));
                break;
            default:
                // Any other line of the form method: json goes to the CommLineIn object: "Load:
                // {"a":1}" calls Load with the text {"a":1}, and "Load:" calls it with no
                // argument. A line with no colon, or one that starts with it, is not understood.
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
        // Two frames let the line's messages and the Update work they start run before the pending
        // check.
        Frames(2);
        // A web call the line started is answered before the next line, as a page would wait for it.
        for (int i = 0; Engine.Pending > 0 && i < PENDING_FRAMES; i++)
        {
            // The sleep lets real time pass between steps, so a reply arriving outside the frame
            // loop can land before the 600-step limit ends the wait.
            Thread.Sleep(5);
            Engine.Step(FRAME);
        }
    }

    /// <summary>
    /// With no name, every root Transform, active or inactive, is described with its whole subtree;
    /// with a name, only GameObject.Find's match is, and Find skips inactive objects.
    /// </summary>
    public static string Show(string aObject = null)
    {
        StringBuilder text = new StringBuilder();
        if (string.IsNullOrEmpty(aObject))
        {
            foreach (Transform root in Object.FindObjectsOfType<Transform>(true))
            {
                // Only parentless transforms start a tree, so each object appears once, under its
                // root.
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

    /// <summary>
    /// Steps the engine aCount frames of FRAME each; zero or less steps none.
    /// </summary>
    private static void Frames(int aCount)
    {
        for (int i = 0; i < aCount; i++)
        {
            Engine.Step(FRAME);
        }
    }

    /// <summary>
    /// The split keeps at most three pieces, so the argument keeps its inner spaces while the
    /// object name and method are single words.
    /// </summary>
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

    /// <summary>
    /// GameObject.Find reaches only active objects. Without an argument the method is sent with
    /// none; otherwise Argument picks the value to pass.
    /// </summary>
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
            target.SendMessage(aMethod, Argument(target, aMethod, aArgument));
        }
    }

    // The argument as the type that the receiving method takes (bool, int, float), as a scene's UnityEvent passes it.
    private static object Argument(GameObject aTarget, string aMethod, string aText)
    {
        // Each component's public and non-public instance methods are searched in component order,
        // and the first one with the name and a single primitive parameter whose type the text
        // converts to wins: "true" for a bool parameter gives true, "2.5" for a float gives 2.5f.
        // Text that no candidate accepts is passed on as the string itself.
        foreach (Component component in aTarget.GetComponents<Component>())
        {
            // A null component yields no methods.
            foreach (MethodInfo method in component == null ? new MethodInfo[0] : component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name == aMethod && parameters.Length == 1 && parameters[0].ParameterType.IsPrimitive)
                {
                    try
                    {
                        // The invariant culture makes the decimal point always '.'; only a
                        // FormatException is caught, and the search then goes on to the next
                        // candidate.
                        return Convert.ChangeType(aText, parameters[0].ParameterType, CultureInfo.InvariantCulture);
                    }
                    catch (FormatException)
                    {
                    }
                }
            }
        }
        return aText;
    }

    /// <summary>
    /// Returns the active object of that name or null; an empty name prints the usage and an
    /// unknown one prints "host: no object" with the name, so callers need only the null check.
    /// </summary>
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
        // The first word is the object name and everything after the first space is the text,
        // spaces and all; with no space the text is empty.
        int space = aRest.IndexOf(' ');
        GameObject target = FindOrSay(space < 0 ? aRest : aRest.Substring(0, space), "type <object> <text>");
        string text = space < 0 ? "" : aRest.Substring(space + 1);
        InputField field = target == null ? null : target.GetComponent<InputField>();
        TMPro.TMP_InputField tmpField = target == null ? null : target.GetComponent<TMPro.TMP_InputField>();
        // The interactable check uses the legacy field when the object has one, else the TMP
        // field; the legacy field is also the one typed into when both exist.
        Selectable selectable = (Selectable)field ?? tmpField;
        if (selectable != null && !selectable.interactable)
        {
            Console.WriteLine("host: " + target.name + " is not interactable");
        }
        else if (field != null)
        {
            field.text = text;
            // onEndEdit is invoked by hand after the text is set, since setting text alone does
            // not end the edit.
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

    // click <object> [seconds]: the left button pressed over the object, held for the seconds given and let go, as the
    // engine's pointer events deliver it (Button, Toggle, EventTrigger; OnMouseDown, OnMouseUp and OnMouseUpAsButton
    // when it has a collider).
    private static void Click(string aRest)
    {
        // The last word is taken as seconds only when the whole rest is not itself an active
        // object's name and the word parses: "click OkButton 0.5" holds OkButton half a second,
        // while an object named "Level 2" is clicked as named, with 0 seconds.
        int space = aRest.LastIndexOf(' ');
        float seconds = 0f;
        bool held = space > 0 && GameObject.Find(aRest) == null
            && float.TryParse(aRest.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
        GameObject target = FindOrSay(held ? aRest.Substring(0, space) : aRest, "click <object> [seconds]");
        if (target != null)
        {
            // Down, the held time, then up over the same object.
            Engine.PointerDown(target);
            Engine.Run(seconds);
            Engine.PointerUp(target, true);
        }
    }

    // point [object]: the pointer moves onto the object, or off the one it rested on: the event system's pointer exit and
    // enter (IPointerExitHandler, IPointerEnterHandler) on the objects it leaves and enters.
    private static void Point(string aObject)
    {
        // An empty name moves the pointer off mPointed onto nothing; a name that is not found
        // changes nothing and mPointed stays.
        GameObject target = aObject.Length == 0 ? null : FindOrSay(aObject, "point [object]");
        if (aObject.Length == 0 || target != null)
        {
            Engine.PointerMove(mPointed, target);
            mPointed = target;
        }
    }

    // get <object> <Component> <member> | get <Type> <member>: one value of a component or a static member (a member
    // path may go on with dots, as material.color); it changes nothing.
    private static string Get(string aRest)
    {
        // Two words read a static member of a type found by name. Three or more take all words but
        // the last two as the object name, so it may hold spaces, the next-to-last as a component
        // type and the last as the member path.
        string[] parts = aRest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 2)
        {
            return "host: get <object> <Component> <member> | get <Type> <member>";
        }
        object owner = null;
        Type type = null;
        if (parts.Length == 2)
        {
            // The type is looked up by simple name in UnityEngine's assembly, then in the one
            // holding Commander; the first match is kept.
            foreach (Assembly assembly in new[] { typeof(Object).Assembly, typeof(Commander).Assembly })
            {
                type = type ?? Array.Find(assembly.GetTypes(), aType => aType.Name == parts[0]);
            }
        }
        else
        {
            GameObject target = GameObject.Find(string.Join(" ", parts, 0, parts.Length - 2));
            // IsNamed also matches base class names, so "Collider" finds a BoxCollider.
            owner = target == null ? null : Array.Find(target.GetComponents<Component>(), aComponent => IsNamed(aComponent, parts[parts.Length - 2]));
            type = owner == null ? null : owner.GetType();
        }
        if (type == null)
        {
            // "get Crate Renderer enabled" with no active Crate prints "host: no Crate Renderer".
            return "host: no " + string.Join(" ", parts, 0, parts.Length - 1);
        }
        // Each dotted step reads a non-indexed property, or failing that a field, static or
        // instance, from the value the previous step gave: "material.color" reads the renderer's
        // material, then its color. A null at any step ends with "null".
        foreach (string name in parts[parts.Length - 1].Split('.'))
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.Static | BindingFlags.Instance;
            PropertyInfo property = Array.Find(type.GetProperties(flags), aProperty => aProperty.Name == name && aProperty.GetIndexParameters().Length == 0);
            FieldInfo field = type.GetField(name, flags);
            if (property == null && field == null)
            {
                return "host: no member " + name + " on " + type.Name;
            }
            owner = property != null ? property.GetValue(owner) : field.GetValue(owner);
            if (owner == null)
            {
                return "null";
            }
            type = owner.GetType();
        }
        // Engine objects print their name, or "null" when the engine's equality reports them
        // destroyed; vectors and floats go through Format, anything else through its
        // invariant-culture text.
        return owner is Object ? ((Object)owner == null ? "null" : ((Object)owner).name)
            : owner is Vector3 ? Format((Vector3)owner)
            : owner is float ? Format((float)owner)
            : Convert.ToString(owner, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Walks the component's class chain up to object, comparing simple names; a null component
    /// matches nothing.
    /// </summary>
    private static bool IsNamed(Component aComponent, string aTypeName)
    {
        for (Type type = aComponent == null ? null : aComponent.GetType(); type != null; type = type.BaseType)
        {
            if (type.Name == aTypeName)
            {
                return true;
            }
        }
        return false;
    }

    // pick <object> <index>: the entry a user picks in the object's dropdown (raises onValueChanged when it changes).
    private static void Pick(string aRest)
    {
        // The last word is the index, read through ParseFloat and truncated, so "2.7" picks 2 and
        // bad text picks 0. With no space the object name is empty and only the usage is printed.
        int space = aRest.LastIndexOf(' ');
        GameObject target = FindOrSay(space < 0 ? "" : aRest.Substring(0, space), "pick <object> <index>");
        int index = (int)ParseFloat(aRest.Substring(space + 1));
        Dropdown dropdown = target == null ? null : target.GetComponent<Dropdown>();
        TMPro.TMP_Dropdown tmpDropdown = target == null ? null : target.GetComponent<TMPro.TMP_Dropdown>();
        // The legacy dropdown is used when the object has both kinds.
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
        // The first word starting with OnTrigger splits the line: words before it name the object
        // and words after it the other, so "Zone OnTriggerEnter Player (Local)" sends
        // OnTriggerEnter to Zone with the collider of "Player (Local)".
        string[] parts = aRest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        int message = Array.FindIndex(parts, aPart => aPart.StartsWith("OnTrigger"));
        // message > 0 needs at least one word before the message; a line that starts with it, or
        // has none, prints the usage.
        GameObject target = message > 0 ? GameObject.Find(string.Join(" ", parts, 0, message)) : null;
        GameObject other = message > 0 ? GameObject.Find(string.Join(" ", parts, message + 1, parts.Length - message - 1)) : null;
        if (target == null || other == null)
        {
            Console.WriteLine("host: trigger <object> <OnTriggerEnter|OnTriggerExit> <other>");
            return;
        }
        // The other object's Collider is passed as GetComponent returns it, null when there is
        // none.
        target.SendMessage(parts[message], other.GetComponent<Collider>());
    }

    // key <KeyCode>[+<KeyCode>...] <seconds> [<x> <y>]: the keys held down together for that time, the pointer moving
    // evenly from where it is to (x, y) meanwhile.
    private static void HoldKey(string aRest)
    {
        // Key names parse case-insensitively; one bad name in the +-joined list clears them all,
        // so nothing is pressed and the usage is printed.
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
        // Seconds default to one FRAME when missing; unparsable seconds read as 0.
        float seconds = parts.Length > 1 ? ParseFloat(parts[1]) : FRAME;
        // The pointer path needs both x and y; with only one coordinate the keys are held without
        // moving the pointer.
        if (parts.Length > 3)
        {
            Vector3 from = Input.mousePosition;
            Vector3 to = new Vector3(ParseFloat(parts[2]), ParseFloat(parts[3]), 0);
            // The hold becomes a frame count of at least 1: 0.5 s gives 30. One step runs at the
            // start position, then frame i puts the pointer i/frames of the way, reaching (x, y)
            // exactly on the last of 31 steps.
            int frames = Math.Max(1, (int)Math.Round(seconds / FRAME));
            Engine.Step(FRAME);
            for (int i = 1; i <= frames; i++)
            {
                Input.mousePosition = Vector3.Lerp(from, to, (float)i / frames);
                Engine.Step(FRAME);
            }
        }
        else
        {
            Engine.Run(seconds);
        }
        // All keys are let go together after the hold.
        keys.ForEach(aKey => Input.SetKey(aKey, false));
    }

    /// <summary>
    /// The invariant culture makes "0.5" read the same on any system; text that is not a number
    /// gives 0.
    /// </summary>
    private static float ParseFloat(string aText)
    {
        float value;
        return float.TryParse(aText, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
    }

    /// <summary>
    /// One line per object, indented two spaces per depth, with children below in sibling order.
    /// Each line gives the name, [active] or [inactive] from activeSelf, the world position, world
    /// euler angles and local scale, then each component except Transform with its text and a
    /// disabled mark.
    /// </summary>
    private static void Describe(Transform aTransform, int aDepth, StringBuilder aText)
    {
        GameObject go = aTransform.gameObject;
        List<string> components = new List<string>();
        foreach (Component component in go.GetComponents<Component>())
        {
            // Null components are skipped.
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

    /// <summary>
    /// The first text found among Text, TMP_Text, InputField and TMP_InputField, quoted, with each
    /// newline written as a backslash and n so the object stays on one line; empty for other
    /// components.
    /// </summary>
    private static string Text(Component aComponent)
    {
        string text = (aComponent as Text)?.text ?? (aComponent as TMPro.TMP_Text)?.text
            ?? (aComponent as InputField)?.text ?? (aComponent as TMPro.TMP_InputField)?.text;
        return text == null ? "" : " \"" + text.Replace("\n", "\\n") + "\"";
    }

    /// <summary>
    /// Behaviours, renderers and colliders report their enabled flag; any other component counts as
    /// enabled.
    /// </summary>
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

    /// <summary>
    /// Rounds to three decimals and turns -0 into 0: 1.23456 prints "1.235", 2 prints "2", and
    /// -0.0004 rounds to -0 and prints "0".
    /// </summary>
    private static string Format(float aValue)
    {
        float rounded = (float)Math.Round(aValue, 3);
        return (rounded == 0f ? 0f : rounded).ToString("0.###", CultureInfo.InvariantCulture);
    }
}
