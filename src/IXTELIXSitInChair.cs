/*
 * Seats the player's humanoid on this chair and tracks whether the chair is taken. Awake sets the
 * chair's fixed local offset, makes it a kinematic, gravity-free body tagged "HumanoidCollidable"
 * on the LOOK_AT_3D layer. A click or an outside call reaches TeleportToSeat, which sends the
 * humanoid a "TeleportToSeat" message carrying this chair, untags the chair and marks it occupied.
 * Trigger events from the object named IXTELIXPlayerCenterCollider keep isOccupied and the tag in
 * step with where the player actually is.
 */
using UnityEngine;

public class IXTELIXSitInChair : MonoBehaviour
{
	private GameObject target;
	public bool isOccupied;

	// Use this for initialization
	void Awake()
    {
        transform.localPosition = new Vector3(-0.07f, -0.357f, 0f);
        var rb = gameObject.AddComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;
        gameObject.tag = "HumanoidCollidable";
        gameObject.layer = LayerMask.NameToLayer("LOOK_AT_3D");
    }

    private void OnMouseDown()
    {
        // Clicks over a UI element or in cardboard mode are ignored, so only direct desktop clicks
        // seat the player.
        if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() && !IXTELIXSingleton<GlobalInputController>.Instance.IsCardboardMode)
        {
            TeleportToSeat();
        }
    }
    public void TeleportToSeat()
    {
        // An occupied chair ignores every request, including executive ones.
        if (!isOccupied)
        {
            target = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid();
            //if in meeting room, always sit if not already sitting
            //only leave if player presses executive key
            if (IXTELIXSingleton<RoomLoader>.Instance.currentRoom == RoomLoader.ROOMS.MEETING_ROOM)
            {
                // With the executive key held, the player sits even while already in a
                // meeting-room seat, and the seat flag is cleared.
                if (IXTELIXSingleton<DoNotDestroyData>.Instance.IsExecutiveKeyDown())
                {
                    target.SendMessage("TeleportToSeat", gameObject, SendMessageOptions.DontRequireReceiver);
                    gameObject.tag = "Untagged";
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInMeetingRoomSeat = false;
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.EnableAllWakingDirections();
                    isOccupied = true;
                }

                else if (!IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInMeetingRoomSeat)
                {
                    target.SendMessage("TeleportToSeat", gameObject, SendMessageOptions.DontRequireReceiver);
                    gameObject.tag = "Untagged";
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.EnableAllWakingDirections();
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat = true;
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInMeetingRoomSeat = true;
                    isOccupied = true;
                    // This runs after the enable call, so walking directions end up disabled while
                    // seated here.
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.DisableAllWakingDirections();
                }
            }

            //any room
            else
            {
                // Outside the meeting room the humanoid must be under 5 units away: at 3 units it
                // sits, at 6 nothing happens.
                if (Vector3.Distance(target.transform.position, transform.position) < 5)
                {
                    target.SendMessage("TeleportToSeat", gameObject, SendMessageOptions.DontRequireReceiver);
                    gameObject.tag = "Untagged";
                    IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.EnableAllWakingDirections();
                    isOccupied = true;
                }
            }
        }

    }

    private void OnTriggerEnter(Collider other)
    {  
        // Entry only counts in the meeting room; elsewhere occupancy is set by TeleportToSeat
        // alone.
        if(IXTELIXSingleton<RoomLoader>.Instance.currentRoom == RoomLoader.ROOMS.MEETING_ROOM && other.gameObject.name == "IXTELIXPlayerCenterCollider")
        {
            isOccupied = true;
            gameObject.tag = "Untagged";
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.EnableAllWakingDirections();
        }
    }
    private void OnTriggerExit(Collider other)
    {
        // Exit frees the chair in any room and makes it clickable again.
        if (other.gameObject.name == "IXTELIXPlayerCenterCollider")
        {
            isOccupied = false;
            gameObject.tag = "HumanoidCollidable";
        }
    }

    
    

}
