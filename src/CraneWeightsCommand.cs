/// <summary>
/// Command holding a CraneWeightsParameter; Execute runs only the base step and reads nothing from
/// the parameter.
/// </summary>
public class CraneWeightsCommand : AbstractCommand
{
    private CraneWeightsParameter param;

    public CraneWeightsCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as CraneWeightsParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
