/*
 * Shows a tooltip once the pointer has rested 0.2 seconds on this object. On enter, it clears the
 * container's children and starts a delayed spawn of a prefab loaded by name from Resources. The
 * spawned prefab's text is set to message. On exit, it stops any pending spawn and destroys the
 * spawned tooltip.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public class ToolTip : MonoBehaviour
{
    [TextArea(3, 10)]
    public string message;

    private EventTrigger trigger;
    private GameObject tooltipMenu;

    Coroutine _co;
    private float expandAmount = 0.05f;
    private int maxStrLen = 18;
    public bool isShort = false;
    public Transform toolTipContainer;



    public string toolTipPrefabName = "ToolTipMenu";

    void Start()
    {
        trigger = gameObject.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = gameObject.AddComponent<EventTrigger>();
        }
        trigger.AddListener(EventTriggerType.PointerEnter, OnPointerEnter);
        trigger.AddListener(EventTriggerType.PointerExit, OnPointerExit);

        // Without a set container, the tooltip is parented to this object.
        if (toolTipContainer == null) toolTipContainer = this.transform;
    }

    private void OnPointerEnter(BaseEventData data)
    {
        // Clearing the container first removes any tooltip left there from an earlier hover.
        Utilities.DestroyChildren(toolTipContainer);
        _co = StartCoroutine(HoverOver());
    }

    private System.Collections.IEnumerator HoverOver()
    {
        yield return new WaitForSeconds(0.2f);
        tooltipMenu = Instantiate(Resources.Load(toolTipPrefabName) as GameObject, toolTipContainer);
        // The prefab's text must be on its second child (index 1).
        var tmpro = tooltipMenu.transform.GetChild(1).gameObject.GetComponent<TextMeshProUGUI>();
        if (null != tmpro)
        {
            tmpro.text = message;
            var rect = tmpro.gameObject.GetComponent<RectTransform>();
            if (null != rect)
            {
                // Zeroing the bottom and top offsets makes the text fill its anchors vertically,
                // while the left and right offsets are kept.
                rect.offsetMin = new Vector2(rect.offsetMin.x, 0);
                rect.offsetMax = new Vector2(rect.offsetMax.x, 0);
            }
        }

    }


    private void OnPointerExit(BaseEventData data)
    {
        // Leaving before 0.2 seconds stops the coroutine before its Instantiate, so no tooltip is
        // spawned for that hover.
        StopCoroutine(_co);
        Destroy(tooltipMenu);
    }
}
