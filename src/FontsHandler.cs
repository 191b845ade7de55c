/*
 * Keeps the chosen font colour, size and type and applies the colour to text components on
 * request. Awake stores the instance in a static field, so callers of SetupTextField through
 * Instance depend on it having run.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holder for the settings that changes the different text objects
/// Implements singleton
/// </summary>
public class FontsHandler : MonoBehaviour, ISettingHolder {
	private static FontsHandler mInstance;
	public static FontsHandler Instance {get { return mInstance; }}

	private const int EXPORT_SIZE_PIXEL = 72;
	private const int BASE_SIZE_PIXEL = 2;
    public enum EFontType
    {
		Arial,
		CourierNew,
		Tahoma,
		TimesNewRoman,
		Verdana
    }

    public float fontSize = 2;
	
	public string fontColor = "#ffffff";
    public EFontType currentFont;

    void Awake()
    {
        mInstance = this;
    }

    #region ISettingHolder implementation

    public void ChangeSettings (Settings aAppSettings)
	{
        // A null or empty colour keeps the previous one, while size and type are always
        // overwritten.
        if (!string.IsNullOrEmpty(aAppSettings.strFontColor))
        {
            fontColor = aAppSettings.strFontColor;
        }
        fontSize = aAppSettings.FontSize;
        currentFont = (EFontType) aAppSettings.FontType;
    }

    public void SetupTextField(TextMeshPro aTextField)
    {
        // The hex string is parsed on each call, so a colour change reaches only fields set up
        // after it.
        Color myColor = ColorUtil.ColorFromHex(fontColor);

        aTextField.color = myColor;
    }

    public void SetupTextField(Text aTextField)
    {
        Color myColor = ColorUtil.ColorFromHex(fontColor);

        aTextField.color = myColor;
    }

    public void SetupTextField(Text aTextField, float aFontSize)
    {
        Color myColor = ColorUtil.ColorFromHex(fontColor);

        aTextField.color = myColor;
    }

    public void FetchSettings (ref Settings aAppSettings)
	{
		// Writes back the same three values ChangeSettings reads, so fetch then change restores
		// them unchanged.
		aAppSettings.FontSize = fontSize;
        aAppSettings.strFontColor = fontColor;
        aAppSettings.FontType = (int)currentFont;
	}
	#endregion

}
