/*
 * Applies JSON edits to a crane level. It finds the part by ID, copies its CranePartLogic
 * parameter, overlays the JSON onto the copy and installs it with SetParameter and MakeClone. It
 * then marks all descendants as edited and refreshes every SupportLinesLogic in the scene. A
 * missing part only logs an error.
 */
using System;
using UnityEngine;

public class EditCraneLevelCommand : AbstractCommand
{
    private CraneLevelParameters mCraneLevelParam = null;
    private GameObject mCranePart = null;

    private string mStringParam = null;


    public EditCraneLevelCommand(AbstractParameter aParam, string aStringParam)
        : base(aParam)
    {
        mCraneLevelParam = aParam as CraneLevelParameters;
        mStringParam = aStringParam;
    }

    public override void Execute()
    {

        mCranePart = Jobsite.Instance.FindGameObjectInJobSite(mCraneLevelParam.ID);
        if (mCranePart == null)
        {
            Debug.LogError("The required crane level does not exist.");
            return;
        }

        CranePartLogic logic = mCranePart.GetComponent<CranePartLogic>();

        // Cloning first means PopulateObject never writes into the live parameter; fields absent
        // from the JSON keep their cloned values.
        object lParam = UnityUtils.CloneObject(logic.Parameter);
        JsonUtil.PopulateObject(ref lParam, mStringParam);

        logic.SetParameter(lParam as CraneLevelParameters);
        logic.MakeClone();

        UpdateChildrenRecursive(mCranePart);


        // Every SupportLinesLogic in the scene is refreshed, not only those under this crane part.
        foreach(SupportLinesLogic cl in GameObject.FindObjectsOfType<SupportLinesLogic>())
        {
            cl.UpdateAllLineEnds();
        }

    }

    /// <summary>
    /// Depth-first: each child's subtree is handled before the child itself is flagged; the root
    /// passed in is never flagged.
    /// </summary>
    private void UpdateChildrenRecursive(GameObject aGo)
    {
        Transform parent = aGo.transform;

        foreach (Transform child in parent)
        {
            UpdateChildrenRecursive(child.gameObject);

            try
            {
                // A child without AbstractObjectLogic throws NullReferenceException here; it is
                // caught and logged so the walk goes on.
                child.GetComponent<AbstractObjectLogic>().wasEdited = true;
            }
            catch (Exception ex)
            {
                Debug.Log(ex.Message);
            }
        }
    }

    public override void Undo()
    {
        base.Undo();
    }
}
