/// <summary>
/// Command holding an AddBoomConfigParameter; Execute runs only the base step and reads none of the
/// parameter's fields.
/// </summary>
public class AddBoomConfigCommand : AbstractCommand
{
    private AddBoomConfigParameter param;

    public AddBoomConfigCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as AddBoomConfigParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
