/*
 * Sends functionName to target only when the dropdown's new index equals dropDownValue; e.g. with
 * dropDownValue 2, choosing index 2 sends 2 and any other choice sends nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class A1ATMPDropDownMessenger : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    public int dropDownValue;

    private Toggle toggle;
    private TMP_Dropdown tmpDropdown;

    void Start()
    {
        tmpDropdown = GetComponent<TMP_Dropdown>();
        tmpDropdown.onValueChanged.AddListener(val => OnDropDownSelect(val));
    }

    void OnDropDownSelect(int value)
    {
        if (dropDownValue == value)
        {
            target.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}
