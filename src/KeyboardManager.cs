/*
 * Keeps an edit string for a virtual keyboard, mirrors it into an input field, and copies it into
 * addAccountButton's stringValue so that button sends the typed text. Each editing method first
 * reloads the string from the field once, which picks up text set after Awake.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class KeyboardManager : MonoBehaviour
{
    public HandButtonUI addAccountButton;
    public string activeText;
    public InputField ifTextBox;
    bool bFirstLoadCheck = true;

    private void Awake()
    {
        if (ifTextBox != null)
        {
            activeText = ifTextBox.text;
            addAccountButton.stringValue = activeText;
        }
    }

    /// <summary>
    /// Runs only on the first edit, so later changes made directly in the field are overwritten.
    /// </summary>
    private void FirstLoadCheck()
    {
        if (bFirstLoadCheck)
        {
            if (ifTextBox != null)
            {
                activeText = ifTextBox.text;
                addAccountButton.stringValue = activeText;
            }
            bFirstLoadCheck = false;
        }
    }

    public void AddCharacter(string character)
    {
        FirstLoadCheck();
        activeText += character;
        UpdateText();
    }

    public void BackSpace()
    {
        FirstLoadCheck();
        if (activeText.Length > 0)
        {
            // Removes the last character; an empty string is left as it is.
            activeText = activeText.Remove(activeText.Length - 1);
        }
        UpdateText();
    }
    public void Clear()
    {
        activeText = "";
        UpdateText();
    }
    public void Shift()
    {
    }
    public void Enter()
    {
    }

    public void Space()
    {
        FirstLoadCheck();
        activeText += " ";
        UpdateText();
    }

    void UpdateText()
    {
        // Without a field, nothing is shown and the button is not updated.
        if (ifTextBox != null)
        {
            ifTextBox.text = activeText;
            addAccountButton.stringValue = activeText;
        }
    }
}
