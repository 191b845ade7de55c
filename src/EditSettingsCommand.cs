/*
 * Updates the application settings from JSON through SettingsManager and keeps a copy of the
 * previous settings so Undo can restore them with ChangeSettings.
 */
using UnityEngine;

public class EditSettingsCommand : AbstractCommand
{
    private Settings mNewSettings;
    private Settings mOldSettings;
    private string mJsonParams;

    public EditSettingsCommand(AbstractParameter aNewSettings, string aJsonParams) :
        base(aNewSettings)
    {
        mNewSettings = aNewSettings as Settings;
        mJsonParams = aJsonParams;
    }

    public override void Execute()
    {
        base.Execute();
        SettingsManager management = SettingsManager.Instance;

        // The copy must come first: clone below refers to the CurrentSettings instance itself, so
        // PopulateObject changes it in place and mOldSettings holds the only copy of the old
        // values.
        mOldSettings = UnityUtils.CloneObject(management.CurrentSettings);

        object clone;
        if(management.CurrentSettings != null)
        {
            clone = management.CurrentSettings;
            JsonUtil.PopulateObject(ref clone, mJsonParams);
        }
        else {
            // With no current settings, the parsed parameter is used whole and the JSON string is
            // not applied.
            clone = mNewSettings;
        }

        management.ChangeSettings(clone as Settings);
    }

    private void UpdateDimensionSettings()
    {
        
    }



    public override void Undo()
    {
        base.Undo();
        SettingsManager.Instance.ChangeSettings(mOldSettings);
    }
}
