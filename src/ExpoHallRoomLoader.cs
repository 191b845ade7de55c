/*
 * On Awake, registers the expo hall and then booths 1 through 60 with the scene's CommLineIn,
 * taking each booth's layout from RoomLoader's boothConfigs. Five seconds later it activates the
 * zones object.
 */
using System.Collections;
using UnityEngine;

public class ExpoHallRoomLoader : MonoBehaviour
{
    public GameObject zones;


    private string ExpoHallURL
    {
        get;
        set;
    } = "ExpoHall";
    
    private void Awake()
    {
        LoadRoom();
    }

    public void LoadRoom()
    {
        CommLineIn commLineIn = (CommLineIn)FindObjectOfType(typeof(CommLineIn));
        WebCallsUtil.AddConferenceHall(commLineIn, "Jobsite", 2, ExpoHallURL, 1);

        // Booth numbers run 1 to 60 inclusive. A number with no BoothConfig gets layout 0, and the
        // number is also passed as the final argument.
        for (int i = 1; i <= 60; i++)
        {
            int layout = 0;
            BoothConfig boothConfig = IXTELIXSingleton<RoomLoader>.Instance.boothConfigs.Find(x => x.Number == i);
            if (boothConfig != null)
            {
                layout = boothConfig.Layout;
            }
           
            WebCallsUtil.AddBooth(commLineIn, "Jobsite", i, layout, i);
        }
        StartCoroutine(TurnOnZone());
    }

    private IEnumerator TurnOnZone()
    {
        // Zones stay inactive for the first five seconds after loading starts.
        yield return new WaitForSeconds(5);
        zones.SetActive(true);
    }
}
