using UnityEngine;

/// <summary>
/// This command should be used to View 3D Info
/// </summary>
public class View3DObjectCommand : AbstractCommand
{
    private View3DObjectParameter mSettings;
    public View3DObjectCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as View3DObjectParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
