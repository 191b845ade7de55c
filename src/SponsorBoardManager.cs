using UnityEngine;

public class SponsorBoardManager : MonoBehaviour
{
    //open the sponsor's page in the browser
    public void LaunchWebpage(string url)
    {
        Application.OpenURL(url);
    }
}
