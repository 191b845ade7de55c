/*
 * Door trigger that reacts only to colliders for which SearchUp finds a "Humanoid" transform. The
 * meeting-room door shows the meeting room HUD, and any other door asks RoomLoader to load its
 * room at once. EnterRoom stores the meeting room's index, session type, video URL and schedule
 * item on RoomLoader before loading, so the loaded room can read them from the singleton.
 */
using Photon.Pun;
using TMPro;
using UnityEngine;

public class DoorMessenger : MonoBehaviour
{
    public RoomLoader.ROOMS room;
    int meetingRoomID;

    [Header("Meeting Room Data")]
    public RoomLoader.SessionType sessionType;
    public string videoURL;

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.SearchUp("Humanoid") == null)
        {
            return;
        }

        if (room == RoomLoader.ROOMS.MEETING_ROOM)
        {
            // The HUD is looked up by object name each time the trigger fires.
            HudPositionManager hud = GameObject.Find("MeetingRoomHud").GetComponent<HudPositionManager>();
            if (null != hud)
            {
                hud.SetActive(true);
            }
        }
        else
        {
            IXTELIXSingleton<RoomLoader>.Instance.LoadNewRoom(room);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.SearchUp("Humanoid") == null)
        {
            return;
        }

        if (room == RoomLoader.ROOMS.MEETING_ROOM)
        {
            // Leaving the meeting-room door clears only the first-person notification text.
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "";
        }
    }

    void EnterRoom()
    {
        if (room == RoomLoader.ROOMS.MEETING_ROOM)
        {
            // The door's position among its siblings serves as the meeting room ID, so reordering
            // doors in the hierarchy changes the IDs they report.
            meetingRoomID = transform.GetSiblingIndex();
            IXTELIXSingleton<RoomLoader>.Instance.meetingRoomID = meetingRoomID;
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInSeat = true;
            IXTELIXSingleton<RoomLoader>.Instance.sessionType = sessionType;
            IXTELIXSingleton<RoomLoader>.Instance.meetingRoomVideoURL = videoURL;
            IXTELIXSingleton<RoomLoader>.Instance.meetingRoomScheduleItem = GetComponent<ScheduleItem>();
        }

        IXTELIXSingleton<RoomLoader>.Instance.LoadNewRoom(room);
    }
}
