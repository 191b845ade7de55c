/// <summary>
/// Global input-state flags shared statically across scripts; all start false, and
/// IXTELIXHumanoidGestures toggles the two joystick flags.
/// </summary>
public static class IXTELIX_OvrInputUtility 
{
    public static bool isLeftHandJoystickActive;
    public static bool isRightHandJoystickActive;
    public static bool isHandButtonUIOnCooldown;
    public static bool isHandButtonUILocked;
    public static bool hasKeyboardInputWalking;
    public static bool isAutomatedWalking;

    // Flag to determine if we are currently changing rooms
    public static bool isChangingRoom;

}
