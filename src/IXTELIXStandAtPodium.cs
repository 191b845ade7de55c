/*
 * Moves the humanoid to the podium when someone holding the executive key clicks it. Init
 * positions the first child only for MEETING_ROOM. A click sends "TeleportToPodium" with this
 * podium, untags it and clears the meeting-room seat flag. With no trigger-enter handler, the tag
 * is restored only when the player collider leaves.
 */
using UnityEngine;

public class IXTELIXStandAtPodium : MonoBehaviour
{
    public RoomLoader.ROOMS ROOM { get; set; }
    private GameObject target;
    // Use this for initialization
    void Awake()
    {
        var rb = gameObject.AddComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;
        gameObject.tag = "HumanoidCollidable";

    }

    public void Init(RoomLoader.ROOMS _room)
    {
        ROOM = _room;
        switch (ROOM)
        {
            case RoomLoader.ROOMS.MEETING_ROOM:
                transform.GetChild(0).localPosition = new Vector3(0.53f, -1.127f, 0f);
                break;
        }
    }


    private void OnMouseDown()
    {
        // No UI, cardboard-mode or distance check here, unlike the seats; only the executive key
        // gates it.
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.IsExecutiveKeyDown())
        {
            target = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid();
            target.SendMessage("TeleportToPodium", gameObject, SendMessageOptions.DontRequireReceiver);
            gameObject.tag = "Untagged";
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.EnableAllWakingDirections();
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInMeetingRoomSeat = false;
        }
    }


    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "IXTELIXPlayerCenterCollider")
        {
            gameObject.tag = "HumanoidCollidable";
        }
    }
}
