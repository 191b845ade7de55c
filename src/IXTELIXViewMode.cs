/*
 * Toggles the camera perspective on each button press and swaps the button sprite. In one state it
 * forces the Sky setting to 0, and in the other it restores the saved value.
 */
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXViewMode : MonoBehaviour
{
   
    public Sprite _3dMode;
    public Sprite _2dMode;
    public PerspectiveSwitcher perspectiveSwitcher;

    
    /// <summary>
    /// Holds the Sky value saved on entering the orthographic state. For example, Sky 3 is stored
    /// and set to 0, then 3 comes back on the next press.
    /// </summary>
    private int mOldSkybox = 0;
    private Image buttonImage;
    private bool mIsOrtho = false;

    
    void Awake()
    {
        buttonImage = GetComponent<Image>();
    }

    void OnButtonDown()
    {
        perspectiveSwitcher.StartSwitch();
        
        mIsOrtho = !mIsOrtho;
        if (mIsOrtho)
        {
            buttonImage.sprite = _3dMode;
            ChangeSkybox();
        }
        else
        {
            buttonImage.sprite = _2dMode;
            RevertSkybox();
        }
    }

    void ChangeSkybox()
    {
        Settings settings = SettingsManager.Instance.CurrentSettings;
        mOldSkybox = settings.Sky;
        settings.Sky = 0;
        SettingsManager.Instance.ChangeSettings(settings);
    }

    void RevertSkybox()
    {
        Settings settings = SettingsManager.Instance.CurrentSettings;
        settings.Sky = mOldSkybox;
        SettingsManager.Instance.ChangeSettings(settings);
    }
}
