/*
 * Keeps the joystick configuration parameter, and Execute only runs the base command.
 */
using UnityEngine;

public class AddJoystickConfigCommand : AbstractCommand
{
    private AddJoystickConfigParameter param;

    public AddJoystickConfigCommand(AbstractParameter aParam): base(aParam)
    {
        param = mParameters as AddJoystickConfigParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
