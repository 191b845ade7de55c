/*
 * Starts a scene reset for the parameter's UnityPlayerID as soon as it is constructed; Execute
 * only runs the base step.
 */
using IXTELIXNetworking;
using UnityEngine;

public class ResetSceneCommand : AbstractCommand
{
    public ResetSceneCommand(AbstractParameter aParam) : base(aParam)
    {
        var castedParams = mParameters as ResetSceneParameter;
        IXTELIXSceneManager.Instance.StartSceneReset(castedParams.UnityPlayerID);
    }

    public override void Execute()
    {
        base.Execute();
    }
}
