/// <summary>
/// Command holding a CraneDimensionsParameter; Execute runs only the base step and reads none of
/// the parameter's fields.
/// </summary>
public class CraneDimensionsCommand : AbstractCommand
{
    private CraneDimensionsParameter param;

    public CraneDimensionsCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as CraneDimensionsParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
