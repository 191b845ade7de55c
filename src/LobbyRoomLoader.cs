/*
 * On Awake, finds the scene's CommLineIn and registers a lobby with it through
 * WebCallsUtil.AddLobby, passing the LobbyRoomURL string.
 */
using UnityEngine;

public class LobbyRoomLoader : MonoBehaviour
{
    private string LobbyRoomURL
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
        WebCallsUtil.AddLobby(commLineIn, "Jobsite", 2, LobbyRoomURL, 1);
    }
}
