/*
 * A hand button that sends the text of its keyboardCharacter label to the target, without the base
 * class's parameter flags, deactivation list or destroy option.
 */
using UnityEngine;
using TMPro;

public class HandKeyboardButton : HandButtonUI
{
    [Header("Send a parameter")]
    public TextMeshProUGUI keyboardCharacter;

    protected override void SendMessage()
    {
        if (target == null)
        {
            target = GameObject.Find(targetName);
        }

        if (target != null && !string.IsNullOrEmpty(functionName))
        {
            target.SendMessage(functionName, keyboardCharacter.text, SendMessageOptions.DontRequireReceiver);
        }
    }
}
