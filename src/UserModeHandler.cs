/*
 * Sends the user mode to every IUserModeAffected gathered at start and records it in
 * GlobalSettings. The starting mode is applied only after the first frame ends, not inside Start.
 */
using System;
using System.Collections;
using UnityEngine;

public class UserModeHandler : MonoBehaviour {
    private static UserModeHandler mInstance;
    public static UserModeHandler Instance { get { return mInstance; } }

    public EUserModes startUserMode;

    private IUserModeAffected[] mUserModeAffected;
    // Use this for initialization
    void Awake() {
        mInstance = this;
    }
    
    void Start() {
        // The list is gathered once, so objects created after this Start are not notified.
        mUserModeAffected = GameObjectHelpers.GetAllInterfaces<IUserModeAffected>();        
        GlobalSettings.currentUserMode = startUserMode;
        StartCoroutine(StartMode());
    }

    private IEnumerator StartMode() {
        yield return new WaitForEndOfFrame();
        ChangeMode(GlobalSettings.currentUserMode);
    }

    public void ChangeMode(EUserModes aUserMode) {
        // Listeners are notified before the global value changes, so during their callbacks
        // GlobalSettings still holds the previous mode.
        Array.ForEach<IUserModeAffected>(mUserModeAffected, (IUserModeAffected affected) => affected.ChangeUserMode(aUserMode));
        GlobalSettings.currentUserMode = aUserMode;
    }
}
