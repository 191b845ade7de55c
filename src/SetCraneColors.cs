/*
 * Colors a crane's parts from hex strings. Execute finds the crane's CraneLogic through Parent,
 * then for each CraneParts value looks for a CraneColorsParameters field with the same name and
 * passes its parsed color to SetPartColor.
 */
using System;
using UnityEngine;


public class SetCraneColors : AbstractCommand
{
    CraneColorsParameters mColorsParam;

    public SetCraneColors(AbstractParameter aParam) : base(aParam)
    {
        mColorsParam = aParam as CraneColorsParameters;
    }


    public override void Execute()
    {
        base.Execute();
        var lCrane = Jobsite.Instance.FindGameObjectInJobSite(mColorsParam.Parent).GetComponent<CraneLogic>();
        Type lColorsParamType = typeof(CraneColorsParameters);
        foreach (var cranePart in (Enum.GetValues(typeof(CraneParts)) as CraneParts[]))
        {
            var lPartField = lColorsParamType.GetField(cranePart.ToString());
            // Parts with no matching field are skipped; the match is by exact, case-sensitive
            // name.
            if (lPartField != null)
            {
                var lColor = lPartField.GetValue(mColorsParam) as string;
                lCrane.SetPartColor(cranePart, ColorUtil.ColorFromHex(lColor) );
            }
        }
    }

    public override void Undo()
    {
        base.Undo();
    }
}
