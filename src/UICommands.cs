/*
 * Applies UI settings. Execute runs the base step, then calls QuickActivateMenus.ToggleMainMenu
 * with the MainMenu value; the raw JSON string is stored beside the typed parameters.
 */
using IXTELIXNetworking;
using UnityEngine;

public class UICommands : AbstractCommand
{
    UIParameters Settings;
    private string mJsonParams;
    public UICommands(AbstractParameter aNewSettings, string aJsonParams) : base(aNewSettings)
    {
        Settings = aNewSettings as UIParameters;
        mJsonParams = aJsonParams;
    }

    public override void Execute()
    {
        base.Execute();
        QuickActivateMenus.Instance.ToggleMainMenu(Settings.MainMenu);
    }
}
