/*
 * Finishes a complex object. It finds the object by ID in the Jobsite, runs the crane-search check
 * and then MergeChilds on its ComplexObjectLogic. Nothing happens when no object has that ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class CompleteComplexObjectCommand : AbstractCommand
{
    private CompleteComplexObjectParameter mComplexParam = null;
    private GameObject mComplexObject = null;

    public CompleteComplexObjectCommand(AbstractParameter aParam)
        : base(aParam)
    {
        mComplexParam = aParam as CompleteComplexObjectParameter;
    }

    public override void Execute()
    {
        base.Execute();
        mComplexObject = Jobsite.Instance.FindGameObjectInJobSite(mComplexParam.ID.ToString());
        if (mComplexObject != null)
        {
            // The found object must carry ComplexObjectLogic, because MergeChilds is called on it
            // directly.
            ComplexObjectLogic complexObject = mComplexObject.GetComponent<ComplexObjectLogic>();
            CheckForSearchCrane(complexObject);
            complexObject.MergeChilds();
        }

    }

    void CheckForSearchCrane(ComplexObjectLogic logic)
    {
        string CraneSearchParamDesc = "Crane Search Parameters";
        // Only an exact description match counts; it then collects the world positions of direct
        // children that have SphereObjectLogic, before MergeChilds runs.
        if (logic != null && logic.Settings.Description == CraneSearchParamDesc)
        {
            List<Vector3> searchPoints = new List<Vector3>();
            foreach (Transform child in mComplexObject.transform)
            {
                if (child.gameObject.GetComponent<SphereObjectLogic>() != null)
                    searchPoints.Add(child.position);
            }
        }
    }

    
}
