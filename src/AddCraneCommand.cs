/*
 * Creates an empty GameObject named by the crane ID and tagged "Crane" under the "Jobsite" object.
 * It carries a CraneLogic component that receives the parameters.
 */
using UnityEngine;

public class AddCraneCommand : AbstractCommand
{
    private CraneParameters mCraneParam;
    private GameObject mAddedCrane;

    public AddCraneCommand(AbstractParameter aParams) : base(aParams)
    {
        mCraneParam = aParams as CraneParameters;
    }

    public override void Execute()
    {
        base.Execute();

        GameObject parent = Jobsite.Instance.FindGameObjectInJobSite("Jobsite");
        mAddedCrane = new GameObject(mCraneParam.ID);
        mAddedCrane.tag = "Crane";
        mAddedCrane.transform.SetParent(parent.transform);
        // CraneLogic gets the same parameter object this command was built with.
        mAddedCrane.AddComponent<CraneLogic>().Settings = mCraneParam;
    }

    public override void Undo()
    {
        base.Undo();
    }
}
