/*
 * Seats the player's humanoid on a sofa within 5 units, with no meeting-room rules. Init stores
 * the room and places the first child at a room-specific offset. A click reaches TeleportToSeat,
 * which sends "TeleportToSeat" with this sofa, untags it and marks it occupied. Trigger events
 * from IXTELIXPlayerCenterCollider keep occupancy and the tag current.
 */
using UnityEngine;

public class IXTELIXSitInSofa : MonoBehaviour
{
	private GameObject target;

	private bool isOccupied;

	public RoomLoader.ROOMS ROOM { get; set; }

	// Use this for initialization
	void Awake()
    {
        var rb = gameObject.AddComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;
        gameObject.tag = "HumanoidCollidable";
        gameObject.layer = LayerMask.NameToLayer("LOOK_AT_3D");

    }

    public void Init(RoomLoader.ROOMS _room)
    {
        ROOM = _room;
        // LOBBY and EXPO_HALL use the same offset; any other room leaves the child where it is.
        switch (ROOM)
        {
            case RoomLoader.ROOMS.LOBBY:
                transform.GetChild(0).localPosition = new Vector3(-0.265f, -0.511f, 0f);
                break;
            case RoomLoader.ROOMS.EXPO_HALL:
                transform.GetChild(0).localPosition = new Vector3(-0.265f, -0.511f, 0f);
                break;
            
        }
    }


    private void OnMouseDown()
    {
        // The occupancy check lives here, so TeleportToSeat called from elsewhere does not test
        // isOccupied.
        if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() && !IXTELIXSingleton<GlobalInputController>.Instance.IsCardboardMode && !isOccupied)
        {
            TeleportToSeat();
        }
    }
    public void TeleportToSeat()
    {
        target = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid();
        if (Vector3.Distance(target.transform.position, transform.position) < 5)
        {
            target.SendMessage("TeleportToSeat", gameObject, SendMessageOptions.DontRequireReceiver);
            gameObject.tag = "Untagged";
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.EnableAllWakingDirections();
            isOccupied = true;
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        // Entry sets occupancy in any room but leaves the tag unchanged.
        if (other.gameObject.name == "IXTELIXPlayerCenterCollider")
        {
            isOccupied = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "IXTELIXPlayerCenterCollider")
        {
            gameObject.tag = "HumanoidCollidable";
            isOccupied = false;
        }
    }



}
