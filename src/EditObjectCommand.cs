/*
 * Applies JSON edits to an object's BasicObjectLogic settings. Execute passes DelayExecution to
 * FunctionDelayer together with a predicate that negates ReadyForSelection. DelayExecution then
 * finds the object again and installs a JSON-updated copy of its parameters as the new Settings.
 * It also marks the object edited, recomputes its bounds and refreshes its support lines if it has
 * any.
 */
using UnityEngine;

public class EditObjectCommand : AbstractCommand
{
    private BaseObjectSettingsParameter mObjectParameters = null;
    private BaseObjectSettingsParameter mOldSettings = null;

    private string mParamString = null;
    private GameObject mSelectedGO;

    public EditObjectCommand(AbstractParameter aParameters, string aParamString) : base(aParameters)
    {
        mObjectParameters = aParameters as BaseObjectSettingsParameter;
        mParamString = aParamString;
    }

    public override void Execute()
    {
        base.Execute();
        // ReadyForSelection also writes mSelectedGO as a side effect each time the predicate is
        // evaluated.
        FunctionDelayer.Instance.DelayFunctionUntil(DelayExecution, () => { return !ReadyForSelection(); } );
    }

    public void DelayExecution()
    {
        mSelectedGO = Jobsite.Instance.FindGameObjectInJobSite(mObjectParameters.ID.ToString());

        if (mSelectedGO == null)
        {
            // An object outside the Jobsite is accepted only when tagged "Text"; any other tag
            // ends the edit.
            GameObject foundGO = GameObject.Find(mObjectParameters.ID.ToString());
            if(foundGO.tag == "Text")
            {
                mSelectedGO = foundGO;
            }
            else
            {
                return;
            }
        }
        else if(mSelectedGO.tag == "CustomDimension")
        {
            return;
        }


        BasicObjectLogic objectLogic = mSelectedGO.GetComponent<BasicObjectLogic>();

        mOldSettings = objectLogic.Settings;

        // Editing a copy keeps the live parameters untouched until the assignment below; fields
        // absent from the JSON keep their current values.
        object clone = UnityUtils.CloneObject(objectLogic.Parameters as BaseObjectSettingsParameter);
        JsonUtil.PopulateObject(ref clone, mParamString);

        objectLogic.Settings = clone as BaseObjectSettingsParameter;
        objectLogic.wasEdited = true;
        objectLogic.RecomputeBounds();
        
            SupportLinesLogic sll = mSelectedGO.GetComponent<SupportLinesLogic>();
            if(sll != null)
            {
                sll.UpdateAllLineEnds();
            }
        
    }

    public bool ReadyForSelection()
    {
        // True when the ID is found in the Jobsite. Otherwise a scene-wide search of active
        // objects counts, unless the match is tagged "Load" or "GroundObject".
        mSelectedGO = Jobsite.Instance.FindGameObjectInJobSite(mObjectParameters.ID.ToString());
        if (mSelectedGO != null)
        {
            return true;
        }
        else if (mSelectedGO == null){
            mSelectedGO = GameObject.Find(mObjectParameters.ID.ToString());
            if (mSelectedGO != null && mSelectedGO.tag != "Load" && mSelectedGO.tag != "GroundObject")
            {
                return true;
            }
        }
        return false;
    }

    public override void Undo()
    {
        base.Undo();
    }
}
