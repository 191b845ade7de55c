/*
 * Hands window captures to CaptureScreenShot. Execute passes the command itself, so the handler
 * can read RequestImageParameter through ImageParams; base.Execute is not called.
 */
using IXTELIXNetworking;
using UnityEngine;

public class RequestWindowCaptureCommand : AbstractCommand
{
    private RequestImageParameter mImageParams;
    public RequestWindowCaptureCommand(AbstractParameter aParams) : base(aParams)
    {
        mImageParams = aParams as RequestImageParameter;
    }

    public override void Execute()
    {
        CaptureScreenShot.Instance.TreatWindowCaptureCommand(this);
    }


    public RequestImageParameter ImageParams
    {
        get
        {
            return mImageParams;
        }
    }

}
