/// <summary>
/// Contract for components that react when the user mode changes.
/// </summary>
public interface IUserModeAffected
{
    void ChangeUserMode(EUserModes aMode);
}
