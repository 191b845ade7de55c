using UnityEngine;

/// <summary>
/// This command should be used to View 2D Info
/// </summary>
public class View2DObjectCommand : AbstractCommand
{
    private View2DObjectParameter mSettings;
    public View2DObjectCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as View2DObjectParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
