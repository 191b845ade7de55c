/*
 * Links a pamphlet rack to its booth and shows its booklet. A local rack only activates the
 * booklet it already references. A remote rack, on its first call, calls WebCallsUtil.SwagBag with
 * the current user and booth, instantiates the prefab at the rack and requests two page images.
 * Later calls do nothing, because pamphletBooklet is then set.
 */
using UnityEngine;

public class PamphletRack : MonoBehaviour
{
    //local variabel to know booth's identity
    private string boothParentID;
    public int boothID;

    public GameObject pamphletBooklet;
    public GameObject pamphletBookletPrefab;

    public bool isLocal;

    /// <summary>
    /// Method to init booth's identification
    /// </summary>
    /// <param name="_boothParentID"> parentGameObject's name </param>
    /// <param name="_boothID"> sent from unity </param>
    public void Init(string _boothParentID, int _boothID)
    {
        // Must run before a remote rack is shown, because boothID and boothParentID feed the image
        // requests.
        boothParentID = _boothParentID;
        boothID = _boothID;
    }

    private void ShowPamhplet()
    {
        if (isLocal)
        {
            pamphletBooklet.SetActive(true);
        }else
        {
            if(pamphletBooklet == null)
            {
                // GetCurrentUserInfo supplies a placeholder user when none has been saved.
                WebCallsUtil.SwagBag(IXTELIXSingleton<DoNotDestroyData>.Instance.GetCurrentUserInfo().UserID, boothID);
                pamphletBooklet = Instantiate(pamphletBookletPrefab);
                Utilities.SetAtOriginOfParent(pamphletBooklet.transform, this.transform);

                LoadPamphletTextures();
            }            
        }
    }

    /// <summary>
    /// Method to put the booth remote asset in the pamphet booklet object's image slots.
    /// </summary>
    private void LoadPamphletTextures()
    {  
        // Takes the first CommLineIn found in the scene, or null if the scene has none.
        CommLineIn p = (CommLineIn)FindObjectOfType(typeof(CommLineIn));        


        string pageName1 = "Booth_Pamphlet_Page1";
        // The path uses boothID and the page name, so boothID 12 yields a path ending in
        // /12/Booth_Pamphlet_Page1.png.
        string url1 = @"https://conference.example/Content/Conference/1/Booth/" + boothID + "/" + pageName1 + ".png";
           
        // The shared counter is incremented before each request so the two images get distinct
        // IDs: if it was 5, page 1 gets 6 and page 2 gets 7.
        Utilities.uniqueID++;
        int objectID1 = Utilities.uniqueID;
        string boothImageName1 = pageName1;
        WebCallsUtil.AddBoothImage(p, "Jobsite", url1, objectID1, boothParentID, boothImageName1);

       
        string pageName2 = "Booth_Pamphlet_Page2";
        string url2 = @"https://conference.example/Content/Conference/1/Booth/" + boothID + "/" + pageName2 + ".png";
            
        Utilities.uniqueID++;
        int objectID2 = Utilities.uniqueID;
        string boothImageName2 = pageName2;
        WebCallsUtil.AddBoothImage(p, "Jobsite", url2, objectID2, boothParentID, boothImageName2);
        
    }
}
