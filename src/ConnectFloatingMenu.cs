/*
 * Makes this object a hover target for one shared floating menu. Pointer enter shows the launcher
 * and points the scene's FloatingMenuManager at this screen, its rotation transform and its
 * anchor. Pointer exit only hides the launcher again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ConnectFloatingMenu : MonoBehaviour
{
    EventTrigger trigger;
    public GameObject floatingMenuLauncher;
    public Transform targetScreenToRotate;
    public Transform floatingMenuAnchorPoint;

    void Awake()
    {
        trigger = gameObject.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = gameObject.AddComponent<EventTrigger>();
        }
        trigger.AddListener(EventTriggerType.PointerEnter, OnPointerEnter);
        trigger.AddListener(EventTriggerType.PointerExit, OnPointerExit);
    }

    private void OnPointerEnter(BaseEventData data)
    {
        floatingMenuLauncher.SetActive(true);
        // The manager is looked up by name on every enter, and it keeps the last hovered screen
        // after exit.
        FloatingMenuManager tempManager = GameObject.Find("FloatingMenuManager").GetComponent<FloatingMenuManager>();
        tempManager.targetScreen = this.transform;
        tempManager.targetScreenToRotate = targetScreenToRotate;
        tempManager.floatingMenuAnchorPoint = floatingMenuAnchorPoint;

    }

    private void OnPointerExit(BaseEventData data)
    {
        floatingMenuLauncher.SetActive(false);
    }
}
