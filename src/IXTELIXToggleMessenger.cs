/*
 * Forwards each change of this object's Toggle state to target as a bool message named by
 * functionName; a target without a receiver is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXToggleMessenger : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    private Toggle toggle;

    void Awake()
    {
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(value => OnTogglePress(value));
    }

    void OnTogglePress(bool value)
    {
        target.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
    }
}
