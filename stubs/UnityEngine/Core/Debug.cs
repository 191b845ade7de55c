// Stand-in for UnityEngine.Debug (Unity engine): each log call prints one line to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static void Write(string aPrefix, object aMessage)
        {
            string lText = aMessage == null ? "Null" : aMessage.ToString();
            Console.Out.WriteLine(aPrefix + lText.Replace("\r", "").Replace("\n", " | "));
        }

        public static void Log(object aMessage) { Write("Log: ", aMessage); }
        /// <summary>
        /// The context is ignored; in Unity it is the object the console entry selects when
        /// clicked.
        /// </summary>
        public static void Log(object aMessage, Object aContext) { Write("Log: ", aMessage); }
        public static void LogWarning(object aMessage) { Write("Warning: ", aMessage); }
        public static void LogWarning(object aMessage, Object aContext) { Write("Warning: ", aMessage); }
        public static void LogError(object aMessage) { Write("Error: ", aMessage); }
        public static void LogError(object aMessage, Object aContext) { Write("Error: ", aMessage); }

        // As the console's Collapse mode: an exception that repeats (e.g. in every Update) is printed once.
        private static readonly System.Collections.Generic.HashSet<string> mSeenExceptions = new System.Collections.Generic.HashSet<string>();

        internal static void ClearCollapsed()
        {
            mSeenExceptions.Clear();
        }

        public static void LogException(Exception aException)
        {
            string lText = aException.GetType().Name + ": " + aException.Message + Where(aException);
            // Unity logs every exception; here a repeat with the same type, message and frame is
            // dropped until ClearCollapsed.
            if (mSeenExceptions.Add(lText))
            {
                Write("Exception: ", lText);
            }
        }

        // The innermost frame outside the runtime library, e.g. " (at MobileHUD.Start)".
        private static string Where(Exception aException)
        {
            System.Diagnostics.StackFrame[] lFrames = new System.Diagnostics.StackTrace(aException).GetFrames();
            foreach (System.Diagnostics.StackFrame lFrame in lFrames)
            {
                System.Reflection.MethodBase lMethod = lFrame.GetMethod();
                if (lMethod != null && lMethod.DeclaringType != null && lMethod.DeclaringType.Assembly != typeof(object).Assembly)
                {
                    return " (at " + lMethod.DeclaringType.Name + "." + lMethod.Name + ")";
                }
            }
            return "";
        }

        public static void LogException(Exception aException, Object aContext)
        {
            LogException(aException);
        }

        /// <summary>
        /// Empty here; Unity draws these lines in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 aStart, Vector3 aEnd) { }
        public static void DrawLine(Vector3 aStart, Vector3 aEnd, Color aColor) { }
        public static void DrawLine(Vector3 aStart, Vector3 aEnd, Color aColor, float aDuration) { }
        public static void DrawRay(Vector3 aStart, Vector3 aDir) { }
        public static void DrawRay(Vector3 aStart, Vector3 aDir, Color aColor) { }
        public static void DrawRay(Vector3 aStart, Vector3 aDir, Color aColor, float aDuration) { }
    }
}
