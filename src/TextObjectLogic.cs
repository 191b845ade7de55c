/*
 * Displays a configurable TextMeshPro label. It is positioned from X, Y and negated Z via
 * ToMeters, with decoded text, integer size and hex colour taken from its settings.
 */
using TMPro;
using UnityEngine;

public class TextObjectLogic : BasicObjectLogic
{
    public TextMeshPro mText;

    protected override void ApplySettings()
    {
        base.ApplySettings();
        TextSettingsParameter oParams = mObjectSettings as TextSettingsParameter;
        transform.position = new Vector3(oParams.X, oParams.Y, -oParams.Z).ToMeters();

        Settings oSettingsObject = SettingsManager.Instance.CurrentSettings;

        mText.text = oParams.TextToDisplay.DecodeHtmlChars();
        // The cast truncates, so 12.9 becomes 12.
        mText.fontSize = (int)oParams.Size;
        mText.color = ColorUtil.ColorFromHex(oParams.strColor);
	}

    public override void ObjectDestroyed()
    {
        base.ObjectDestroyed();
        // Removes only the TextMeshPro component, not the GameObject.
        Destroy(mText);
    }

    public int CharLength { get { return mText.text.Length; } }
}
