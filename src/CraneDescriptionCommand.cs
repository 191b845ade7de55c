/// <summary>
/// Command holding a CraneDescriptionParameter, built from SetCraneDescription lines; Execute runs
/// only the base step and reads no fields.
/// </summary>
public class CraneDescriptionCommand : AbstractCommand
{
    private CraneDescriptionParameter param;

    public CraneDescriptionCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as CraneDescriptionParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
