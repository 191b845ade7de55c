/*
 * Points the view at a job site object once it can be found. Execute hands DelayExecution to
 * FunctionDelayer with a condition that is true while ReadyForSelection is false.
 * ReadyForSelection repeats the lookup by ID until it finds the object and caches it in
 * mNewSelection, and DelayExecution runs the base step and passes that object to
 * ViewManager.SelectionChanged.
 */
using IXTELIXNetworking;
using UnityEngine;

public class SetCameraSelectionCommand : AbstractCommand
{
    SelectObjectParameter mSettings;
    GameObject mNewSelection;

    GameObject mLastSelection;

    public SetCameraSelectionCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SelectObjectParameter;
    }

    public override void Execute()
    {
        FunctionDelayer.Instance.DelayFunctionUntil(DelayExecution, () => { return !ReadyForSelection(); });
    }

    private void DelayExecution()
    {
        base.Execute();
        ViewManager.Instance.SelectionChanged(mNewSelection);
    }

    public override void Undo()
    {
        base.Undo();
    }

    public bool ReadyForSelection()
    {
        if (mNewSelection == null)
        {
            mNewSelection = Jobsite.Instance.FindGameObjectInJobSite(mSettings.ID.ToString());
            //delay command until Interactor is in place
        }

        if (mNewSelection != null)
        {
            return true;
        }
        return false;
    }
}
