/// <summary>
/// Command holding a CraneConfigsParameter; Execute runs only the base step and reads none of the
/// parameter's fields.
/// </summary>
public class CraneConfigsCommand : AbstractCommand
{
    private CraneConfigsParameter param;

    public CraneConfigsCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as CraneConfigsParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
