/*
 * Shows one button for each room name in the room list held by the GameStateManager singleton. It
 * then rebuilds that set of buttons after two seconds and again every five seconds. Each rebuild
 * destroys every child of the container and creates the buttons again, so the display follows
 * whatever the shared list holds at that moment. OnDestroy clears the flag that keeps the loop
 * running.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ClientLogin : MonoBehaviour
{
    private bool bUpdateList = true;
    public GameObject loginButtonPrefab;
    public Transform loginButtonContainer;

    private void Awake()
    {
        CreateRoomsList();
        StartCoroutine(UpdateList());
    }

    private IEnumerator UpdateList()
    {
        yield return new WaitForSeconds(2.0f); //Setup some delay time
        DeleteButtonsInLoginContainer();
        CreateRoomsList();
        // The flag is tested once per five-second cycle, so clearing it in OnDestroy ends the loop
        // at its next check.
        while (bUpdateList)
        {
            yield return new WaitForSeconds(5.0f); //Setup some delay time
            DeleteButtonsInLoginContainer();
            CreateRoomsList();
        }
    }

    private void CreateRoomsList()
    {
        List<Photon.Realtime.RoomInfo> roomList = IXTELIXSingleton<GameStateManager>.Instance.roomList;
        for (int i = 0; i < roomList.Count; ++i)
        {
            CreateAccountButton(roomList[i].Name);
        }
    }

    private void OnDestroy()
    {
        bUpdateList = false;
    }
    
    private void CreateAccountButton(string _accountName)
    {
        GameObject loginButton = GameObject.Instantiate(loginButtonPrefab, loginButtonContainer);
        loginButton.name = _accountName;
        // The prefab's first child must carry a TextMeshProUGUI label; the room name is also used
        // as the object's name and stored on its HandButtonUI.
        TextMeshProUGUI loginTextDisplay = loginButton.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
        loginTextDisplay.text = _accountName;
        HandButtonUI b = loginButton.GetComponent<HandButtonUI>();
        b.stringValue = _accountName;
    }

    private void RefreshRoomsList()
    {
        DeleteButtonsInLoginContainer();
        CreateRoomsList();
    }

    //Clear Gameobjects in login container.
    private void DeleteButtonsInLoginContainer()
    {
        // The count is read once before the loop; indexing still works because Destroy is deferred
        // to the end of the frame, so the children stay in place while the loop runs.
        int childs = loginButtonContainer.transform.childCount;
        for (int i = 0; i < childs; ++i)
        {
            Destroy(loginButtonContainer.transform.GetChild(i).gameObject);
        }
    }
}
