/*
 * On Awake, looks up the scene's CommLineIn and registers a conference hall with it through
 * WebCallsUtil, using ExpoHallURL.
 */
using UnityEngine;

public class CocktailLoungeLoader : MonoBehaviour
{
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
    }
}
