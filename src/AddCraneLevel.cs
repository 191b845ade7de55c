/*
 * Adds a level object tagged "CraneLevel" under a named parent, but only when that parent or one
 * of its ancestors carries CraneLogic.
 */
using UnityEngine;

public class AddCraneLevel : AbstractCommand
{
    private CraneLevelParameters mCraneParam;
    private GameObject mAddedCraneLevel;

    public AddCraneLevel(AbstractParameter aParam) : base(aParam)
    {
        mCraneParam = aParam as CraneLevelParameters;
    }

    public override void Execute()
    {
        base.Execute();

        GameObject parent = Jobsite.Instance.FindGameObjectInJobSite(mCraneParam.Parent);
        GameObject grandParent = GetCrane(parent);

        // Without a crane above the parent, an error is logged and nothing is created.
        if (grandParent == null){ Debug.LogError("A crane level was added to something that is not a crane."); return; }

        // For example, crane "C1" with level 3 gives "C1_L3"; the object is parented to the given
        // parent, not directly to the crane.
        mAddedCraneLevel = new GameObject(grandParent.name + "_L" + mCraneParam.Level);
        mAddedCraneLevel.transform.SetParent(parent.transform);
        mAddedCraneLevel.AddComponent<CranePartLogic>().SetParameter(mCraneParam);

        mAddedCraneLevel.tag = "CraneLevel";
    }

    GameObject GetCrane(GameObject aParent)
    {
        // Walks up the hierarchy from the given object and returns the first object with
        // CraneLogic, or null at the root.
        if (aParent == null) { return null; }

        if (aParent.GetComponent<CraneLogic>() != null) { return aParent; }

        if (aParent.transform.parent == null) { return null; }

        return GetCrane(aParent.transform.parent.gameObject);
    }

    public override void Undo()
    {
        base.Undo();
    }
}
