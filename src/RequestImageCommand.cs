using IXTELIXNetworking;
using UnityEngine;
public class RequestImageCommand : AbstractCommand
{
    private RequestImageParameter mImageParams;
    public RequestImageCommand(AbstractParameter aParam) : base(aParam)
    {
        mImageParams = aParam as RequestImageParameter;
    }

    public override void Execute()
    {
        UserModeHandler.Instance.ChangeMode(EUserModes.Print);
    }

    public RequestImageParameter ImageParams
    {
        get
        {
            return mImageParams;
        }
    }

}
