/*
 * Keeps a TextMeshPro input field in step with a stored string and passes the value to a target.
 * Start fills the field from PlayerPrefs and sends it at once when a saved value exists;
 * afterwards each end of editing saves and sends the new text. The target is looked up by name on
 * the first send while unassigned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class IXTELIXInputFieldMessenger : MonoBehaviour
{
    public string inputFieldPrefKey = "";

    public GameObject target;
    public string targetName;
    public string functionName;

    private string fieldValue;

    void Start()
    {
        string currentPlayerName = string.Empty;

        TMP_InputField myField = GetComponent<TMP_InputField>();

        if (myField != null && !string.IsNullOrEmpty(inputFieldPrefKey) && PlayerPrefs.HasKey(inputFieldPrefKey))
        {
            currentPlayerName = PlayerPrefs.GetString(inputFieldPrefKey);
            myField.text = currentPlayerName;
            fieldValue = currentPlayerName;

            SendMessage();
        }

        myField.onEndEdit.AddListener(SetPlayerName);
    }

    /// <summary>
    /// Sets the name of the player, and save it in the PlayerPrefs for future sessions.
    /// </summary>
    /// <param name="value">The name of the Player</param>
    public void SetPlayerName(string value)
    {
        // Empty input is logged and dropped: nothing is saved or sent, and fieldValue keeps its
        // previous value.
        if(string.IsNullOrEmpty(value))
        {
            Debug.LogError("Player Name is null or empty");
            return;
        }

        // Without a key the value is still sent, just not kept for later sessions.
        if (!string.IsNullOrEmpty(inputFieldPrefKey))
        {
            PlayerPrefs.SetString(inputFieldPrefKey, value);
        }

        fieldValue = value;

        SendMessage();
    }

    void SendMessage()
    {
        if (target == null)
        {
            target = GameObject.Find(targetName);
        }

        target.SendMessage(functionName, fieldValue, SendMessageOptions.DontRequireReceiver);
    }
}
