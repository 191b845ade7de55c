/// <summary>
/// Command holding a CraneGraphicsParameter; Execute runs only the base step and reads none of the
/// parameter's fields.
/// </summary>
public class CraneGraphicsCommand : AbstractCommand
{
    private CraneGraphicsParameter param;

    public CraneGraphicsCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as CraneGraphicsParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
