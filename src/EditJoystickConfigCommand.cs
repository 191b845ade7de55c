/*
 * Takes the base class's mParameters as EditJoystickConfigParameter and keeps it in param; Execute
 * only runs the base behaviour.
 */
using UnityEngine;

public class EditJoystickConfigCommand : AbstractCommand
{
    EditJoystickConfigParameter param;
    public EditJoystickConfigCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as EditJoystickConfigParameter;
    }

    public override void Execute()
    {
        base.Execute();
           
    }
}
