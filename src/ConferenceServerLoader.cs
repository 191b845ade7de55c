/*
 * Requests the booth layout from a fixed endpoint once the scene manager's command line input
 * exists. It then keeps re-requesting the layout every tenth of a second until RoomLoader holds at
 * least one BoothConfig. BoothConfig is the serializable number-to-layout pair that the room
 * loaders look up by booth number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BoothConfig
{
	public int Number;
	public int Layout;
}

public class ConferenceServerLoader : MonoBehaviour
{
    string boothURL = "https://conference.example/api/booths/conference/1";
   
    private void Start()
    {        
        LoadBooths();
    }

    public void LoadBooths()
    {
        StartCoroutine(WaitForComm());      
    }

    IEnumerator WaitForComm()
    {
        CommLineIn commLineIn = (CommLineIn)FindObjectOfType(typeof(CommLineIn));
        // Polls one frame at a time, because mCommandLineIn can still be null when Start runs.
        while (IXTELIXSingleton<IXTELIXSceneManager>.Instance.mCommandLineIn == null)
        {
            yield return null;
        }

        yield return null;
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.mCommandLineIn.LoadBoothLayout(boothURL);
        
        // An empty boothConfigs list means nothing has filled it yet, so several requests may go
        // out before it does.
        while (IXTELIXSingleton<RoomLoader>.Instance.boothConfigs.Count == 0)
        {
            yield return new WaitForSeconds(0.1f);
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.mCommandLineIn.LoadBoothLayout(boothURL);
        }
    }    
}
