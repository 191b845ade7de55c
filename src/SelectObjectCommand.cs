/*
 * Selects a job site object once it can be found. Execute hands DelayExecution to FunctionDelayer
 * with a condition that is true while ReadyForSelection is false. ReadyForSelection looks the
 * object up by ID and caches the first non-null result in mNewSelection; DelayExecution then runs
 * the base step and stores that object in ViewManager.mSelection.
 */
using IXTELIXNetworking;
using UnityEngine;

public class SelectObjectCommand : AbstractCommand
{
    SelectObjectParameter mSettings;
    GameObject mNewSelection;

    GameObject mLastSelection;

    public SelectObjectCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SelectObjectParameter;
    }

    public override void Execute()
    {
        FunctionDelayer.Instance.DelayFunctionUntil(DelayExecution, () => {return !ReadyForSelection();});
    }

    private void DelayExecution() {
        base.Execute();
        ViewManager.Instance.mSelection = mNewSelection;
    }

    private void DimensionSelection()
    {
    }

    /// <summary>
    /// The first call only does the lookup and returns false. Afterwards, colliders anywhere in the
    /// hierarchy are counted against direct children: with a collider on the object itself it is
    /// ready once there is one more collider than children (3 children, 4 colliders), without one
    /// once the counts are equal, and an object with its own collider and no children is ready at
    /// once.
    /// </summary>
    private bool ReadyForDimensionSelection()
    {
        if (mNewSelection == null)
        {
            mNewSelection = Jobsite.Instance.FindGameObjectInJobSite(mSettings.ID.ToString());
            //delay command until Interactor is in place
            return false;
        }
        var lMainCollider = mNewSelection.GetComponent<Collider>();
        var lColliders = mNewSelection.GetComponentsInChildren<Collider>();
        if (lMainCollider != null && mNewSelection.transform.childCount == 0)
        {
            return true;
        }

        if (lColliders.Length - 1 <= mNewSelection.transform.childCount)
        {
            if (lMainCollider != null)
            {
                if (lColliders.Length - 1 == mNewSelection.transform.childCount)
                {
                    return true;
                }
            }
            else
            {
                if (lColliders.Length == mNewSelection.transform.childCount)
                {
                    return true;
                }
            }
        }
        
        return false;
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
        }

        var id = mSettings.ID;

        // ID "0" is ready at once even if the lookup found nothing, so mSelection may be set to
        // null.
        if(id == "0" || mNewSelection != null)
        {
            return true;
        }
        return false;
    }
}
