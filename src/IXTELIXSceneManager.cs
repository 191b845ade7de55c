/*
 * Runs the loading screen while AssetLoader fetches images, forwards data and remove commands to
 * the CommLineIn found in Start, and clears or reloads the jobsite. Start must run before the
 * other methods, since most of them use mCommandLineIn. LoadScene waits for image loading to begin
 * and then to end, capped at 30 seconds in total. It then hands off to TurnOffStartScreen, which
 * keeps the screen up two more seconds before re-enabling walking and clearing
 * GlobalInputController.IsLoading. Resets remove cranes after all other jobsite objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Networking;
using Passer;
using Passer.Humanoid;

public class IXTELIXSceneManager : IXTELIXSingleton<IXTELIXSceneManager>
{
    [Header("Jobsite")]
    public GameObject jobsite;
    
    [Header("Sign In")]
    public string getURL;
    public string postURL;
    /// <summary>
    /// Non-null while TurnOffStartScreen is pending, so overlapping LoadScene runs schedule only
    /// one shutdown.
    /// </summary>
    Coroutine coEndStartScreen = null;

    [Header("Version Control")]
    public GameObject versionWarning;
    public string versionID;

    QualitySettingsManager qualitySettingsManager;
    [HideInInspector]
    public CommLineIn mCommandLineIn;
    [HideInInspector]
    public string userName;

    [Header("Corporate Account Blockers")]
    public List<GameObject> coporateAccountBlockers;
    public List<GameObject> coporateAccountBlockerMessages;

    public GameObject loadingScreen;
    public Transform loadingAnimation;
    /// <summary>
    /// Degrees added to the spinner's z rotation per second; 360 gives one full turn a second.
    /// </summary>
    public float spinRate = 1;
    /// <summary>
    /// Seconds spent across both waiting loops together, so the 30 second cap covers the whole
    /// wait, not each loop.
    /// </summary>
    float loadTime;

    private void Start()
    {
        mCommandLineIn = (CommLineIn)FindObjectOfType(typeof(CommLineIn));
        qualitySettingsManager = GetComponent<QualitySettingsManager>();
        gameObject.AddComponent<PCBuildManager>();
    }

    public void SubmitData(string cmdData)
    {
        mCommandLineIn.SendFileData(cmdData);
    }
    public void SubmitDataToConflux(string cmdData, string url)
    {
        mCommandLineIn.SendFileDataToConflux(cmdData, url);
    }

    public void StartLoadScene()
    {
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {

        loadTime = 0;

        loadingScreen.SetActive(true);
        IXTELIXSingleton<GlobalInputController>.Instance.IsLoading = true;

        GameObject hudObject = GameObject.Find("MobileHUD");
        MobileHUD hud = (null != hudObject) ? hudObject.GetComponent<MobileHUD>() : null;
        if (null != hud)
        {
            hud.ToggleThirdPersonCamera(true);
            hud.ToggleMobileGUI(true);
        }

        yield return null;
        // Walking is disabled again on every frame of the wait, not just once, so the avatar stays
        // put throughout.
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.DisableAllWakingDirections();



        // First waits for the loaded image count to rise above zero, then for it to fall back to
        // zero. Example: if loading starts after 10 s and takes 25 s, the second loop breaks at 30
        // s total, 20 s into loading. If nothing is ever queued, the first loop times out and the
        // second exits at once.
        while (AssetLoader.Instance.GetLoadedImgCount() == 0)
        {
            yield return null;
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.DisableAllWakingDirections();
            loadingAnimation.localEulerAngles = new Vector3(0, 0, loadingAnimation.localEulerAngles.z +(spinRate* Time.deltaTime));
            loadTime += Time.deltaTime;
            if(loadTime > 30)
            {
                break;
            }
            
        }

        while(AssetLoader.Instance.GetLoadedImgCount() != 0)
        {
            yield return null;
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.DisableAllWakingDirections();
            loadingAnimation.localEulerAngles = new Vector3(0, 0, loadingAnimation.localEulerAngles.z + (spinRate * Time.deltaTime));
            loadTime += Time.deltaTime;
            if (loadTime > 30)
            {
                break;
            }
        }

        if (coEndStartScreen == null)
        {
            coEndStartScreen = StartCoroutine(TurnOffStartScreen());
        }
    }

    IEnumerator TurnOffStartScreen()
    {
        yield return null;
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.DisableAllWakingDirections();

        loadingAnimation.localEulerAngles = new Vector3(0, 0, loadingAnimation.localEulerAngles.z + (spinRate * Time.deltaTime));

        // The screen stays up two seconds after loading ends or times out.
        yield return new WaitForSeconds(2);


        coEndStartScreen = null;

        loadingScreen.SetActive(false);
        IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.EnableAllWakingDirections();

        IXTELIXSingleton<GlobalInputController>.Instance.IsLoading = false;
        GameObject hudObject = GameObject.Find("MobileHUD");
        MobileHUD hud = (null != hudObject) ? hudObject.GetComponent<MobileHUD>() : null;
        if (null != hud)
        {
            hud.ToggleMobileGUI(false);
        }
    }

    /// <summary>
    /// Tells the JS that we have opened a menu that allows editing of the jobsite
    /// </summary>
    void SendOpenEditJobsiteMenuToWebsite()
    {
        // Print mode suppresses this notice; the setup notice below has no such check.
        if(GlobalSettings.currentUserMode != EUserModes.Print)
        {
            WebCallsUtil.ExternalCall("ViewModeEdited", new object[]
                {
                    WebCallsUtil.CreateParam("ViewMode", "4")
                });
        }

    }

    /// <summary>
    /// Tells the JS that we have opened a menu that allows setup of the jobsite
    /// </summary>
    void SendSearchSetupMenuToWebsite()
    {
        WebCallsUtil.ExternalCall("ViewModeEdited", new object[]
    {
                    WebCallsUtil.CreateParam("ViewMode", "5")
    });
    }



    /// <summary>
    /// Wipes the jobsite clean so we can refresh everything to make sure 
    /// objects were created correctly (and not conflicting with each other)
    /// </summary>
    public void StartSceneReset(string _versionID)
    {
        DestroyJobsiteChildren(jobsite.transform);

    }

    public void ResetLiftPlan()
    {
        IXTELIXSingleton<GameStateManager>.Instance.SetGamestate(GameStateManager.GameState.RESET_GAME);

    }

    public void VRStartSceneReset()
    {
        DestroyJobsiteChildren(jobsite.transform);

        mCommandLineIn.ReloadLiftPlan();

        StartCoroutine(WaitForSceneReset());
    }

    IEnumerator WaitForSceneReset()
    {
        // Waits until the reload has put children back under the jobsite and no URLs are still
        // loading. Unlike LoadScene, there is no time limit here.
        while (jobsite.transform.childCount == 0 || AssetLoader.Instance.GetLoadingUrlCount() != 0)
        {
            yield return null;
        }

        yield return null;
        IXTELIXSingleton<GameStateManager>.Instance.SetGamestate(GameStateManager.GameState.RESTART_GAME);
    }

    void DestroyJobsiteChildren(Transform parent)
    {
        List<GameObject> forSecondRemove = new List<GameObject>();
        // Walks from the last child to the first, so a removal that detaches a child right away
        // cannot shift the indices still to visit.
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            if (parent.GetChild(i) != parent)
            {
                // Any name containing an uppercase C counts as a crane and is removed in a second
                // pass. A wrapper named New Game Object is removed by its first child's name, and
                // is skipped if it is empty. Example: child "C12" later gives
                // RemoveCrane({"ID":"C12"}), while child "57" gives RemoveObject({"ID":57}) at
                // once.
                if (parent.GetChild(i).name.Contains("C"))
                {
                    forSecondRemove.Add(parent.GetChild(i).gameObject);
                }
                else if (parent.GetChild(i).name == "New Game Object")
                {
                    if (parent.GetChild(i).childCount > 0)
                    {
                        mCommandLineIn.RemoveObject("{\"ID\":" + parent.GetChild(i).GetChild(0).name + "}");
                    }
                }
                else
                {
                    mCommandLineIn.RemoveObject("{\"ID\":" + parent.GetChild(i).name + "}");
                }
            }
        }

        for (int i = 0; i < forSecondRemove.Count; i++)
        {
            mCommandLineIn.RemoveCrane("{\"ID\":\"" + forSecondRemove[i].name + "\"}");
        }
    }

    public void CoporateAccountBlockers(bool corporateAccountEnabled)
    {
        // True shows every blocker and hides every message; false does the reverse.
        for (int i = 0; i < coporateAccountBlockers.Count; i++)
        {
            coporateAccountBlockers[i].SetActive(corporateAccountEnabled);
        }

        for (int i = 0; i < coporateAccountBlockerMessages.Count; i++)
        {
            coporateAccountBlockerMessages[i].SetActive(!corporateAccountEnabled);
        }
    }

    /// <summary>
    /// HIGHLY TEMPERMENTAL
    /// HandButtonUI has been causing some trouble, we have a built in CD to avoid trouble
    /// </summary>
    public void StartHandButtonUICoolDown()
    {
        IXTELIX_OvrInputUtility.isHandButtonUIOnCooldown = true;
        // Each call starts its own timer, so with overlapping calls the first timer to finish
        // clears the flag early.
        StartCoroutine(HandButtonUICooldown());
    }

    IEnumerator HandButtonUICooldown()
    {
        yield return new WaitForSeconds(.25f);
        IXTELIX_OvrInputUtility.isHandButtonUIOnCooldown = false;
    }
}
