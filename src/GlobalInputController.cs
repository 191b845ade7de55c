/*
 * Keeps global input and view state as flags exposed through properties, quits the application on
 * Escape, and can load an XR device by name. Other code reads and sets the flags through the
 * properties. Update runs the input-type switch, whose cases take no action, and then clears
 * isCardboardMode, so IsCardboardMode reads false after any Update.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.XR;

public class GlobalInputController : IXTELIXSingleton<GlobalInputController>
{
    enum INPUT_TYPE
    {
        PC_INPUT,
        MOBILE_VR,
        MOBILE_LANDSCAPE
    }

    /// <summary>
    /// Set to PC_INPUT in both the constructor and Start.
    /// </summary>
    INPUT_TYPE curInputType;

    private bool isMobileMapOn;
    private bool isCrosshairOn;
    private bool isThirdPersonCameraOn;
    private bool isJoystickInputActive;
    private bool isLoading;
    private bool isMapOpen;

    private bool isCardboardMode;
    /// <summary>
    /// Static, so the value is shared by all instances and outlives any single one.
    /// </summary>
    private static bool forceCardboardMode;
    private static bool startInCardboard;

    private bool isPhoneLookEnabled = false;

    public Image cardboardIMG;


    public bool IsLoading
    {
        get
        {
            return isLoading;
        }
        set
        {
            isLoading = value;
        }
    }

    public bool IsCardboardMode
    {
        get
        {
            return isCardboardMode;
        }
        set
        {

        }
    }

    public bool ForceCardboardMode
    {
        get
        {
            return forceCardboardMode;
        }
        set
        {

        }
    }

    public bool IsMobileMapOn
    {
        get
        {
            return isMobileMapOn;
        }
        set
        {
            isMobileMapOn = value;
        }
    }

    public bool IsMapOpen
    {
        get
        {
            return isMapOpen;
        }
        set
        {
            isMapOpen = value;
        }
    }

    public bool IsCrosshairOn
    {
        get
        {
            return isCrosshairOn;
        }
        set
        {
            isCrosshairOn = value;
        }
    }

    public bool IsThirdPersonCameraOn {
        get {
            return isThirdPersonCameraOn;
        }
        set {
            isThirdPersonCameraOn = value;
        }
    }

    public bool IsJoystickInputActive {
        get {
            return isJoystickInputActive;
        }
        set {
            isJoystickInputActive = value;
        }
    }

    public bool IsPhoneLookEnabled
    {
        get
        {
            return isPhoneLookEnabled;
        }
        set
        {
            isPhoneLookEnabled = value;
        }
    }


    // Use this for initialization
    public GlobalInputController()
    {
        curInputType = INPUT_TYPE.PC_INPUT;
    }

    void Start()
    {
        curInputType = INPUT_TYPE.PC_INPUT;
    }

    // Update is called once per frame
    void Update()
    {
        //this should always exist
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Application.Quit has no effect while playing inside the Unity editor, so this only
            // closes a built player.
            Application.Quit();
        }

        switch (curInputType)
        {
            case INPUT_TYPE.PC_INPUT:
                break;
            case INPUT_TYPE.MOBILE_VR:
                break;
            case INPUT_TYPE.MOBILE_LANDSCAPE:
                break;
        }
        // Cleared on every frame, so any cardboard state set elsewhere lasts at most until the
        // next Update.
        isCardboardMode = false;
    }

    public string GetLoadedDevice()
    {
        return UnityEngine.XR.XRSettings.loadedDeviceName;
    }

    /// <summary>
    /// The third argument to Compare ignores case, so a loaded "cardboard" matches a requested
    /// "Cardboard" and no reload happens. When the names differ, the coroutine loads the new device
    /// and waits one frame before enabling XR, because the device switch takes effect on the next
    /// frame.
    /// </summary>
    IEnumerator LoadDevice(string newDevice)
    {
        if (string.Compare(XRSettings.loadedDeviceName, newDevice, true) != 0)
        {
            XRSettings.LoadDeviceByName(newDevice);
            yield return null;
        }
        XRSettings.enabled = true;
    }

    public void SwitchToCardboard()
    {
    }

    public void SwitchToLandscape()
    {
    }

    public void ToggleForceCardboard(bool force = false)
    {
    }

    public void ToggleCardboardOnStart()
    {
    }
}
