/// <summary>
/// Command holding an AddBoomModeParameter; Execute runs only the base step and reads none of the
/// parameter's fields.
/// </summary>
public class AddBoomModeCommand : AbstractCommand
{
    private AddBoomModeParameter param;

    public AddBoomModeCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as AddBoomModeParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
