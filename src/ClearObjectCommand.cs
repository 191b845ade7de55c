/*
 * Hides the children of a complex object by moving them into a holder. Execute finds the target by
 * ID in the Jobsite, falling back to the "Jobsite" object itself. If the target has
 * ComplexObjectLogic, its scale and rotation are reset and its children move under a new inactive
 * object kept under a shared "MasterCleared" root. Merged is then set to false. UnClearObject
 * moves the children back and destroys the holder.
 */
using System;
using UnityEngine;

public class ClearObjectCommand : AbstractCommand
{
    private const string CLEARED_NAME = "Cleared";

    /// <summary>
    /// Shared by all instances so holder names stay unique: "Cleared0", then "Cleared1", and so on.
    /// </summary>
    private static int mClearedIndex = 0;
    private static Transform mMasterCleared = null;

    static ClearObjectCommand()
    {

    }

    private BaseObjectSettingsParameter mObjectSettings = null;
    private Transform mDestroyedRef = null;
    private GameObject mClearedObject = null;


    public ClearObjectCommand(AbstractParameter aParameters)
        : base(aParameters)
    {

        // The root is created lazily and reused; if it is destroyed, Unity's null check turns true
        // and a new one is made.
        if (mMasterCleared == null)
        {
            GameObject go = new GameObject("MasterCleared");
            mMasterCleared = go.transform;
        }

        mObjectSettings = aParameters as BaseObjectSettingsParameter;
    }

    public override void Execute()
    {
        base.Execute();

        mClearedObject = Jobsite.Instance.FindGameObjectInJobSite(mObjectSettings.ID.ToString());
        if (mClearedObject == null)
        {
            mClearedObject = Jobsite.Instance.FindGameObjectInJobSite("Jobsite");
        }
        ClearObject();
    }

    private void ClearObject()
    {
        GameObject go = new GameObject(CLEARED_NAME + mClearedIndex++);
        // Children of an inactive parent are inactive in the hierarchy, so moving them here hides
        // them without destroying them.
        go.SetActive(false);
         
        ComplexObjectLogic complexObjectLogic = mClearedObject.GetComponent<ComplexObjectLogic>();

        if (complexObjectLogic != null)
        {
            complexObjectLogic.gameObject.transform.localScale = Vector3.one;
            complexObjectLogic.gameObject.transform.localRotation = new Quaternion();
            mDestroyedRef = go.transform;
            mDestroyedRef.parent = mMasterCleared;
            TransferChildren(mClearedObject.transform, mDestroyedRef);
            complexObjectLogic.Merged = false;
        }
    }

    private void TransferChildren(Transform aFrom, Transform aTo)
    {
        // Reparenting removes the child from aFrom and shifts later indices, so iterating backward
        // reaches every child; a forward loop would skip every other one.
        for (int i = aFrom.childCount - 1; i >= 0; i--)
        {
            aFrom.GetChild(i).parent = aTo;
        }
    }

    private void UnClearObject()
    {
        // Requires an earlier ClearObject that set mDestroyedRef.
        TransferChildren(mDestroyedRef, mClearedObject.transform);
        UnityEngine.Object.Destroy(mDestroyedRef.gameObject);
        mDestroyedRef = null;
    }

    public override void Undo()
    {
        base.Undo();
    }   
}
