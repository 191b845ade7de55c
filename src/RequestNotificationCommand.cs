/*
 * Command that accepts any parameter; its Execute does nothing, not even the base step.
 */
using IXTELIXNetworking;
using UnityEngine;

public class RequestNotificationCommand : AbstractCommand
{
    public RequestNotificationCommand(AbstractParameter aParam) : base(aParam)
    {
    }

    public override void Execute()
    {
    }
}
