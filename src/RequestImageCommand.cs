/*
 * Captures the whole screen for printing. Execute switches the user mode to Print, then saves the
 * area from zero to the screen size, passing the post URL, high-res and anti-alias values;
 * base.Execute is not called.
 */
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
        // Set before SaveSelectedArea, so the redirect flag is already in place when the capture
        // runs.
        ScreenShot.Instance.RedirectToPrintPreview = true;
        ScreenShot.Instance.SaveSelectedArea(Vector2.zero, new Vector2(Screen.width, Screen.height), mImageParams.PostUrl, mImageParams.IsHighRes, mImageParams.AntiAlias);
    }

    public RequestImageParameter ImageParams
    {
        get
        {
            return mImageParams;
        }
    }

}
