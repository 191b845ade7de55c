/*
 * Command holding a SelectImageParameter; Execute runs only the base step and does not touch the
 * parameter.
 */
using UnityEngine;

public class SelectImageToScaleCommand : AbstractCommand
{
    private SelectImageParameter mParam;

    public SelectImageToScaleCommand(AbstractParameter aParam) : base(aParam)
    {
        mParam = aParam as SelectImageParameter;
    }

    public override void Execute()
    {

        base.Execute();

    }
}
