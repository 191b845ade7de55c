/*
 * Shadow switch for the sun light: ShadowsOn sets hard shadows or none and swaps the button
 * sprite, and OnButtonDown inverts the global flag, applies it, and reports a changed setting
 * through WebCallsUtil.ExternalCall.
 */
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXToggleShadows : IXTELIXSingleton<IXTELIXToggleShadows>
{
    public Sprite shadowsOn;
    public Sprite shadowsOff;

    Image buttonImage;
    Light mDirectional;
    bool mShadowsOn = false;

    void Awake()
    {
        mDirectional = GameObject.Find("Sun_LightObject").GetComponent<Light>();
        buttonImage = GetComponent<Image>();
    }

    void OnButtonDown()
    {
        ShadowsOn(!GlobalSettings.showShadows);
        // mShadowsOn was just set by ShadowsOn, so the global flag now holds the inverted value;
        // SettingEdited is sent only when it differs from CurrentSettings, with the value written
        // as True or False.
        GlobalSettings.showShadows = mShadowsOn;

        if (SettingsManager.Instance.CurrentSettings.Shadows != GlobalSettings.showShadows)
        {
            SettingsManager.Instance.CurrentSettings.Shadows = GlobalSettings.showShadows;
            WebCallsUtil.ExternalCall("SettingEdited", WebCallsUtil.CreateParam("Shadows", SettingsManager.Instance.CurrentSettings.Shadows.ToString()));
        }
    }

    public void ShadowsOn(bool shadowValue)
    {
        mShadowsOn = shadowValue;
        if (shadowValue)
        {
            buttonImage.sprite = shadowsOn;
        }
        else
        {
            buttonImage.sprite = shadowsOff;
        }
        mDirectional.shadows = shadowValue ? LightShadows.Hard : LightShadows.None;
    }
}
