/*
 * Forwards a button click to a target object as a named message carrying at most one configured
 * value. The target is resolved by name on the first click when not assigned, then kept.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class IXTELIXButtonMessenger : MonoBehaviour
{
    public GameObject target;
    public string targetName;
    public string functionName;

    public List<string> functionNames = new List<string>();
    private Button button;

    [Header("Send a parameter")]
    public bool bSendInt;
    public int intValue;

    public bool bSendFloat;
    public float floatValue;

    public bool bSendString;
    public string stringValue;

    public bool bSendBool;
    public bool boolValue;

    public bool bSendThis;

    private void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnButtonPress);
    }

    private void OnButtonPress()
    {
        if(target == null)
        {
            target = GameObject.Find(targetName);
        }

        SendMessage();
    }

    void SendMessage()
    {
        // Flags are checked in the order int, float, string, bool, this, and the first true one
        // sends its value and returns; with bSendFloat and bSendString both set, only floatValue
        // is sent.
        if (bSendInt)
        {
            target.SendMessage(functionName, intValue, SendMessageOptions.DontRequireReceiver);

            return;
        }
        
        if (bSendFloat)
        {
            target.SendMessage(functionName, floatValue, SendMessageOptions.DontRequireReceiver);

            return;
        }
        
        if (bSendString)
        {
            target.SendMessage(functionName, stringValue, SendMessageOptions.DontRequireReceiver);

            return;
        }
        
        if (bSendBool)
        {
            target.SendMessage(functionName, boolValue, SendMessageOptions.DontRequireReceiver);

            return;
        }
        
        if (bSendThis)
        {
            target.SendMessage(functionName, this.gameObject, SendMessageOptions.DontRequireReceiver);

            return;
        }

        // With no flag set, the clicked object goes to functionName and then to every entry of
        // functionNames in list order; that list is used only on this path.
        target.SendMessage(functionName, this.gameObject, SendMessageOptions.DontRequireReceiver);

        for (int i = 0; i < functionNames.Count; i++)
            target.SendMessage(functionNames[i], this.gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
