/// <summary>
/// Command holding a CraneColorsParameter; Execute runs only the base step and reads none of the
/// parameter's fields.
/// </summary>
public class CraneColorsCommand : AbstractCommand
{
    private CraneColorsParameter param;

    public CraneColorsCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as CraneColorsParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
