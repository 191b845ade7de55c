// Stand-in for UnityEngine.XR.XRSettings (Unity engine): the XR device settings kept as set; no headset is driven.
namespace UnityEngine.XR
{
    public static class XRSettings
    {
        public static bool enabled { get; set; }
        public static string loadedDeviceName { get; private set; } = "";

        // Loads at once (the engine waits for the next frame); "" or "None" unloads.
        public static void LoadDeviceByName(string aDeviceName)
        {
            loadedDeviceName = aDeviceName ?? "";
        }
    }
}
