/*
 * Registers the meeting room with the scene's CommLineIn on Awake. When FindAChairToSitIn is
 * called, it seats the local player in the first free chair of the chairs list. The seating
 * coroutine briefly toggles the first-person camera, waits five seconds, and then waits until
 * every other player in the Photon room has a RemoteHumanoid-tagged object. Only after that does
 * it check chairs, in an alternating row order and one per tenth of a second.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MeetingRoomLoader : MonoBehaviour
{
    private string MeetingRoomURL
    {
        get;
        set;
    } = "MeetingRoom";

    private string BoothURL
    {
        get;
        set;
    } = "https://assets.example/Upload/user/100x100%20grid%20(2).png";

    private string BoothImageURL
    {
        get;
        set;
    }= "https://assets.example/Upload/user/100x100%20grid%20(2).png";

    public List<IXTELIXSitInChair> chairs = new List<IXTELIXSitInChair>();

    private void Awake()
    {
        LoadRoom();
    }

    public void LoadRoom()
    {
        CommLineIn commLineIn = (CommLineIn)FindObjectOfType(typeof(CommLineIn));
        WebCallsUtil.AddMeetingRoom(commLineIn, "Jobsite", 2, MeetingRoomURL, 1);
    }

    public void FindAChairToSitIn()
    {
        StartCoroutine(FindAChairToSitInCo());
    }

    IEnumerator FindAChairToSitInCo()
    {
        // Disables the camera for one frame and re-enables it, then resets its local rotation to
        // zero.
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.firstPersonCamera.gameObject.GetComponent<Camera>().enabled = false;
        yield return null;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.firstPersonCamera.gameObject.GetComponent<Camera>().enabled = true;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.firstPersonCamera.localEulerAngles = Vector3.zero;

        yield return new WaitForSeconds(5);
        // PlayerCount includes the local player, hence the minus one. Example: 4 players need 3
        // RemoteHumanoid objects before the loop exits.
        while (PhotonNetwork.CurrentRoom.PlayerCount - 1 > GameObject.FindGameObjectsWithTag("RemoteHumanoid").Length)
        {
            print("Remotes Loaded:" + GameObject.FindGameObjectsWithTag("RemoteHumanoid").Length);
            yield return null;
        }
        print("Final Remotes Loaded:" + GameObject.FindGameObjectsWithTag("RemoteHumanoid").Length);


        MeetingRoomLoader meetingRoomLoader = FindObjectOfType<MeetingRoomLoader>();


        // Chairs are tried in blocks of 30: the first 15 of each block in reverse order, then the
        // last 15 in order. Example: block 0 tries 14 down to 0, then 15 to 29; block 1 tries 44
        // down to 30, then 45 to 59.
        int leftRowCount = 14;
        int leftRowTracker2 = 0;
        int leftRowTracker = 14;

        int rightRowCount = 1;
        for (int i = 0; i< meetingRoomLoader.chairs.Count; i++)
        {
            if (rightRowCount == 16)
            {
                leftRowCount = 14;
                leftRowTracker2++;
                // At i = 30k this yields 60k + 14, so index starts at 30k + 14. Example: i = 30
                // gives a tracker of 74 and an index of 44.
                leftRowTracker = i + 14 + (30 * leftRowTracker2);
                rightRowCount = 1;
            }

            int index = 0;
            if(leftRowCount >= 0)
            {
                index = leftRowTracker - i;
                leftRowCount--;
            }
            else if (rightRowCount <= 15)
            {
                index = i;
                rightRowCount++;
            }

            // The first unoccupied chair teleports the player and ends the search. Each occupied
            // chair costs a 0.1 second wait before the next is tried.
            if (!meetingRoomLoader.chairs[index].isOccupied)
            {
                meetingRoomLoader.chairs[index].TeleportToSeat();                
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours.isInMeetingRoomSeat = true;
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "";
                break;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Pairs a chair object with an occupied flag; both properties are private and are set only by
    /// the constructor.
    /// </summary>
    public class Chair
    {
        GameObject ChairObj { get; set; }
        bool IsOccupied { get; set; }

        public Chair(GameObject chairObj, bool isOccupied)
        {
            ChairObj = chairObj;
            IsOccupied = isOccupied;
        }
    }
}
