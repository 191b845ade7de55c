/*
 * Zone trigger that asks RoomLoader to transition to its room when the local player's center
 * collider enters it. occupiedObject remembers that collider until it exits, so repeated enters
 * without an exit are ignored. The transition is skipped if RoomLoader is already in that room, if
 * the current room is EXPO_HALL and this zone is EXPO_HALL_AREA3, or if the local PunPlayer is
 * missing or its position is not yet loaded.
 */
using UnityEngine;

public class PunRoomZone : MonoBehaviour
{
    public RoomLoader.ROOMS room;
    GameObject occupiedObject;

    private void OnTriggerEnter(Collider other)
    {
        if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer() == null) { return; }

        // Only the center collider counts, and only when searching upward finds the local player's
        // name.
        if (occupiedObject == null && other.gameObject.name == "IXTELIXPlayerCenterCollider")
        {
            if (other.gameObject.transform.SearchUp(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer().name) != null)
            {
                occupiedObject = other.gameObject;
                TransitionRoom();
            }
        }  
    }

    private void OnTriggerExit(Collider other)
    {
        // With no recorded local entry there is nothing to clear.
        if (occupiedObject == null) { return; }
        if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer() == null) { return; }

        if (other.gameObject.name == "IXTELIXPlayerCenterCollider")
        {
            if (other.gameObject.transform.SearchUp(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer().name) != null)
            {
                occupiedObject = null;
            }
        }
    }

    void TransitionRoom()
    {
        if (IXTELIXSingleton<RoomLoader>.Instance.currentRoom != room)
        {
            //if remote humanoid has changed the room before local humanoid - stop the back transition from happening whicch loads the wrong room
            if((IXTELIXSingleton<RoomLoader>.Instance.currentRoom == RoomLoader.ROOMS.EXPO_HALL) && (room == RoomLoader.ROOMS.EXPO_HALL_AREA3))
            {
                return;
            }
            // When this check fails the zone still stays occupied, so a later attempt needs an
            // exit followed by a new entry.
            if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.punPlayer != null && IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.punPlayer.isPositionLoaded)
            {
                IXTELIXSingleton<RoomLoader>.Instance.Transition(room);
            }
        }
    }
}
