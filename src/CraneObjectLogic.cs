/// <summary>
/// Behavioural logic for crane shaped objects.
/// </summary>
public class CraneObjectLogic : BasicObjectLogic 
{
    protected override void ApplySettings()
    {
        base.ApplySettings();

        CraneSettingParameter lParam = mObjectSettings as CraneSettingParameter;
        // The object is named CraneType then ID, so type Tower with ID 7 gives Tower7.
        name = string.Concat(lParam.CraneType, lParam.ID);
    }

    public override void ObjectDestroyed()
    {
        // Reverts to the bare ID before the base cleanup runs.
        name = mObjectSettings.ID.ToString();
        base.ObjectDestroyed();
    }
}
