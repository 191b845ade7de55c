/*
 * Sends the button's normal tint color to a target on click, optionally painting itemToChange the
 * same color. On Awake, a color string saved under storedPrefKey is parsed with
 * Utilities.GetColorFromString and applied to itemToChange; clicks do not write that key here.
 */
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXColorMessenger : MonoBehaviour
{
    public string storedPrefKey = "";

    public GameObject target;
    public string targetName;
    public string functionName;


    private Button button;

    [Header("Change a Color on Click")]
    public Image itemToChange;

    private void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnButtonPress);
        if (!string.IsNullOrEmpty(storedPrefKey) && itemToChange != null && PlayerPrefs.HasKey(storedPrefKey))
        {
            itemToChange.color = Utilities.GetColorFromString(PlayerPrefs.GetString(storedPrefKey));
        }
    }

    private void OnButtonPress()
    {
        if (target == null)
        {
            target = GameObject.Find(targetName);
        }

        SendMessage();
    }

    void SendMessage()
    {
        if (itemToChange != null)
        {
            itemToChange.color = button.colors.normalColor;
        }

        target.SendMessage(functionName, button.colors.normalColor, SendMessageOptions.DontRequireReceiver);
    }
}
