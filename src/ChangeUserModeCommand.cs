/// <summary>
/// Switches the user mode through UserModeHandler to ViewMode cast to EUserModes, first saving the
/// mode from GlobalSettings. Undo switches back to the mode that was in effect just before the last
/// Execute.
/// </summary>
public class ChangeUserModeCommand : AbstractCommand
{
     UserModeParameter mUserModeParam;
     EUserModes mOldUserMode;

    public ChangeUserModeCommand(AbstractParameter aParam)
        : base(aParam)
    { 
          mUserModeParam = aParam as UserModeParameter;
    }
    public override void Execute()
    {
        base.Execute();
        mOldUserMode = GlobalSettings.currentUserMode;
        UserModeHandler.Instance.ChangeMode((EUserModes)mUserModeParam.ViewMode);
        if(GlobalSettings.currentUserMode == EUserModes.Edit || GlobalSettings.currentUserMode == EUserModes.EditJobsite)
        {
            var objects = UnityEngine.GameObject.FindGameObjectsWithTag("Load");
        }
    }

    public override void Undo()
    {
        base.Undo();
        UserModeHandler.Instance.ChangeMode(mOldUserMode);
    }
}
