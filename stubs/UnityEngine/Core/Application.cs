// Stand-in for UnityEngine.Application, RuntimePlatform, Screen, Cursor and Random (Unity engine): the hosting page's side printed as lines.
using System;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public static class Application
    {
        public static string persistentDataPath { get { return Engine.DataPath; } }
        public static string dataPath { get { return System.IO.Path.Combine(Resources.RepositoryRoot ?? Engine.DataPath, "Assets"); } }
        /// <summary>
        /// Fixed to WebGLPlayer; Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WebGLPlayer; } }
        public static bool isPlaying { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Fixed, where Unity gives the version from the player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }

        /// <summary>
        /// Prints the call as a line of literals instead of calling a JavaScript function in the
        /// hosting page, as Unity's WebGL player does.
        /// </summary>
        public static void ExternalCall(string aFunctionName, params object[] aArgs)
        {
            StringBuilder lLine = new StringBuilder("ExternalCall: ").Append(aFunctionName).Append('(');
            for (int lI = 0; aArgs != null && lI < aArgs.Length; lI++)
            {
                if (lI > 0)
                {
                    lLine.Append(", ");
                }
                lLine.Append(Literal(aArgs[lI]));
            }
            Console.Out.WriteLine(lLine.Append(')').ToString());
        }

        public static void ExternalEval(string aScript)
        {
            Console.Out.WriteLine("ExternalEval: " + aScript);
        }

        private static string Literal(object aArg)
        {
            if (aArg == null)
            {
                return "null";
            }
            if (aArg is string lText)
            {
                return "\"" + lText.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r") + "\"";
            }
            if (aArg is bool lBool)
            {
                return lBool ? "true" : "false";
            }
            if (aArg is IFormattable lFormattable)
            {
                return lFormattable.ToString(null, CultureInfo.InvariantCulture);
            }
            return Literal(aArg.ToString());
        }

        public static void OpenURL(string aUrl)
        {
            Console.Out.WriteLine("OpenURL: " + aUrl);
        }

        public static void Quit()
        {
            if (!Engine.QuitRequested)
            {
                Engine.QuitRequested = true;
                Engine.SendQuit();
            }
        }

        /// <summary>
        /// The exit code is dropped; Unity passes it to the operating system.
        /// </summary>
        public static void Quit(int aExitCode)
        {
            Quit();
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here; in Unity width and height are read-only and give the window size.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static bool fullScreen { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Random
    {
        private static System.Random sRandom = new System.Random();

        public static float value { get { return (float)sRandom.NextDouble(); } }

        public static int Range(int aMin, int aMax)
        {
            return aMax <= aMin ? aMin : sRandom.Next(aMin, aMax);
        }

        public static float Range(float aMin, float aMax)
        {
            return aMin + (float)sRandom.NextDouble() * (aMax - aMin);
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 lP;
                do
                {
                    lP = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                }
                while (lP.sqrMagnitude > 1f);
                return lP;
            }
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                Vector2 lP;
                do
                {
                    lP = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                }
                while (lP.sqrMagnitude > 1f);
                return lP;
            }
        }

        public static Quaternion rotation
        {
            get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); }
        }
    }
}
