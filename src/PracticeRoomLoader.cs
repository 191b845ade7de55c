/*
 * On Awake, registers the expo hall with the scene's CommLineIn and then four individual booths,
 * each with an explicitly chosen front print location. SetCustomBooth looks up each booth's layout
 * in RoomLoader's boothConfigs and uses layout 0 when no entry matches.
 */
using UnityEngine;

public class PracticeRoomLoader : MonoBehaviour
{
    private string ExpoHallURL
    {
        get;
        set;
    } = "ExpoHall";

    private string BoothURL
    {
        get;
        set;
    } = "https://assets.example/Upload/user/100x100%20grid%20(2).png";

    private string BoothImageURL
    {
        get;
        set;
    } = "https://assets.example/Upload/user/100x100%20grid%20(2).png";

    private void Awake()
    {
        LoadRoom();
    }

    public void LoadRoom()
    {
        CommLineIn commLineIn = (CommLineIn)FindObjectOfType(typeof(CommLineIn));
        WebCallsUtil.AddConferenceHall(commLineIn, "Jobsite", 2, ExpoHallURL, 1);

        // Booth numbers and front print locations are paired by hand: booth 0 goes to location 25,
        // booth 25 to 26, booth 28 to 35 and booth 36 to 36.
        SetCustomBooth(0, 25);
        SetCustomBooth(25, 26);
        SetCustomBooth(28, 35);
        SetCustomBooth(36, 36);
    }

    /// <summary>
    /// Finds CommLineIn afresh on every call instead of reusing the one found in LoadRoom.
    /// </summary>
    private void SetCustomBooth(int boothNumber, int frontprintLocation)
    {
        CommLineIn commLineIn = (CommLineIn)FindObjectOfType(typeof(CommLineIn));
        int layout = 0;
        BoothConfig boothConfig = IXTELIXSingleton<RoomLoader>.Instance.boothConfigs.Find(x => x.Number == boothNumber);
        if (boothConfig != null)
        {
            layout = boothConfig.Layout;
        }

        WebCallsUtil.AddBooth(commLineIn, "Jobsite", boothNumber, layout, frontprintLocation);
    }
}
