/// <summary>
/// Contract for objects that take new Settings and write their own back through a ref parameter.
/// </summary>
public interface ISettingHolder
{
    void ChangeSettings(Settings aAppSettings);
    void FetchSettings(ref Settings aAppSettings);
}
