using UnityEngine;

/// <summary>
/// Interpretation of Command Pattern
/// This Command Removes a complex object.
/// </summary>
public class RemoveObjectCommand : AbstractCommand
{
    static Transform mMasterRemoved;

    GameObject mRemovedObject;
    Transform mOldParent;

    string mObjectId;
    int craneID = -1;

    public RemoveObjectCommand(AbstractParameter aParameters) : base (aParameters)
    {
        if (mMasterRemoved == null)
        {
            var lMasterGo = new GameObject("MasterRemoved");
            mMasterRemoved = lMasterGo.transform;
            lMasterGo.SetActive(false);
        }

        craneID = -1;
        if (aParameters is BaseObjectSettingsParameter)
        {
            mObjectId = ((BaseObjectSettingsParameter)aParameters).ID.ToString();
        }
        else
        {
            var lCraneParams = aParameters as RemoveCraneParameter;
            mObjectId = lCraneParams.ID;
            craneID = int.Parse(mObjectId.Replace("C",""));
        }
    }

    public override void Execute()
    {
        base.Execute();
        mRemovedObject = Jobsite.Instance.FindGameObjectInJobSite(mObjectId);
        mRemovedObject.GetComponent<AbstractObjectLogic>().ObjectDestroyed();
        //Get all the Complex objects that are children  of mRemovedObjects and call the OBject Destroyed on all
        AbstractObjectLogic[] lLogics = mRemovedObject.GetComponentsInChildren<AbstractObjectLogic>();
        foreach (AbstractObjectLogic lLogic in lLogics)
        {
            if (lLogic.gameObject != mRemovedObject)
            {
                lLogic.ObjectDestroyed();
            }
        }
        mOldParent = mRemovedObject.transform.parent;
        mRemovedObject.transform.SetParent(mMasterRemoved);
 
        Object.DestroyImmediate(mRemovedObject);

    }

    /// <summary>
    /// When undoing, the object is placed back into the Jobsite
    /// </summary>
    public override void Undo()
    {
        base.Undo();
        if (mRemovedObject == null)
        {
            return;
        }
        mRemovedObject.transform.SetParent(mOldParent);
        mOldParent = null;
        mRemovedObject.SetActive(true);
    }
}
