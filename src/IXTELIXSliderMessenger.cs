/*
 * Forwards each slider value change as a float message, either to target itself or, with
 * isAppliedToChildren, to its children instead of target.
 */
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXSliderMessenger : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    public bool isAppliedToChildren;

    Slider slider;

    void Awake()
    {
        slider = GetComponent<Slider>();
        slider.onValueChanged.AddListener((val) => OnSliderMoved(val));
    }

    void OnSliderMoved(float val)
    {
        if (!isAppliedToChildren)
        {
            target.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // Iterating a Transform yields only immediate children, so grandchildren receive
            // nothing.
            foreach(Transform child in target.transform)
            {
                child.gameObject.SendMessage(functionName, val, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
