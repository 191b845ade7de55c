/*
 * Toggles job site visibility. Execute sets ShowJobsite from the parameter's Visible flag on the
 * Settings read from SettingsManager.CurrentSettings, then passes them to Jobsite.ChangeSettings.
 */
using UnityEngine;

public class ShowJobsiteCommand : AbstractCommand
{
    private ShowJobsiteParameter mComplexParam;
    private GameObject mComplexObject;

    public ShowJobsiteCommand(AbstractParameter aParam) : base(aParam)
    {
        mComplexParam = aParam as ShowJobsiteParameter;
    }

    public override void Execute()
    {
        base.Execute();
        Settings settings = SettingsManager.Instance.CurrentSettings;
        settings.ShowJobsite = mComplexParam.Visible;
        Jobsite.Instance.ChangeSettings(settings);
    }
}
