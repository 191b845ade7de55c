/// <summary>
/// Command holding a CraneLoadChartNotesParameter; Execute runs only the base step and reads
/// nothing from the parameter.
/// </summary>
public class CraneLoadChartNotesCommand : AbstractCommand
{
    private CraneLoadChartNotesParameter param;

    public CraneLoadChartNotesCommand(AbstractParameter aParam) : base(aParam)
    {
        param = mParameters as CraneLoadChartNotesParameter;
    }

    public override void Execute()
    {
        base.Execute();
    }
}
