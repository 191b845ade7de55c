/*
 * A trigger volume that reports hand touches to listeners. It raises onEnter and onExit with
 * itself as the argument, so a listener can read triggerZone to tell a proximity zone from an
 * action zone. Only colliders whose parent object has one of the two right- or left-finger bone
 * names count; all others are ignored.
 */
using UnityEngine;
using UnityEngine.Events;

public class HandButtonTriggerZone : MonoBehaviour
{
    [System.Serializable]
    public class HandButtonTriggerZoneArgsEvent : UnityEvent<HandButtonTriggerZone> { }
    public enum TriggerZone { PROXIMITY, ACTION };

    public HandButtonTriggerZoneArgsEvent onEnter = new HandButtonTriggerZoneArgsEvent();
    public HandButtonTriggerZoneArgsEvent onExit = new HandButtonTriggerZoneArgsEvent();
    public TriggerZone triggerZone;

    void OnTriggerEnter(Collider other)
    {
        // The parent null check keeps colliders at the scene root from causing a null reference.
        if (other.gameObject.transform.parent != null && (other.gameObject.transform.parent.gameObject.name == "Default_simple|Finger-2-3_R" || other.gameObject.transform.parent.gameObject.name == "Default_simple|Finger-2-3_L"))
        {
            print("Enter Col Zone: " + triggerZone);
            onEnter.Invoke(this);
        }

    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.transform.parent != null && (other.gameObject.transform.parent.gameObject.name == "Default_simple|Finger-2-3_R" || other.gameObject.transform.parent.gameObject.name == "Default_simple|Finger-2-3_L"))
        {
            onExit.Invoke(this);
            print("Exit Col Zone: " + triggerZone);
        }
    }

}
