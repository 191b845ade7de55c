/*
 * Pins the window titled 3DLP to the screen's top-left through the Win32 SetWindowPos call, once
 * in Awake and again every frame.
 */
using UnityEngine;
using System.Runtime.InteropServices;

/// <summary>
/// This Class handles all things regarding windows resolution and settings.
/// Solution located here: https://stackoverflow.com/questions/41521870/how-to-get-rid-of-the-title-bar-and-3-top-right-buttons-when-building-a-windows
/// </summary>
public class PCBuildManager : MonoBehaviour
{
    [DllImport("user32.dll")]
    static extern bool SetWindowPos(System.IntPtr hwnd, int hWndInsertAfter,
    int x, int Y, int cx, int cy, int wFlags);

    [DllImport("user32.dll")]
    static public extern System.IntPtr FindWindow(string className,
        string windowName);

    public static void SetPosition(int x, int y ,int resX = 0, int resY = 0)
    {
        // FindWindow matches any window class with that exact title; the size arguments default to
        // zero, and the flag SWP_NOSIZE (0x0001) keeps the window's size while it moves to x, y.
        SetWindowPos(FindWindow(null, "3DLP"), -1, x, y, resX, resY, 0x0001);
    }

    void Awake()
    {
        SetPosition(0, 0);
    }

    void Update()
    {
        // Repeating this every frame pulls the window back if it is moved.
        SetPosition(0, 0);
    }

}
