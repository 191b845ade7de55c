/*
 * Keeps a single account name in CompanyAccounts.json under the persistent data path and shows it
 * as a button. Awake makes sure the file exists, then loads it. AddAccountName first clears the
 * stored list, the file and the buttons. It then saves the one new name and reloads, so the file
 * ends up holding only that name. Each button created also copies its name into
 * confirmIDHandButton.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class CompanyID : MonoBehaviour
{
    /// <summary>
    /// Wraps the name list in an object with an accounts field; that is the shape written to and
    /// read from the JSON file.
    /// </summary>
    public struct AcountLists
    {
        public List<string> accounts;
        public AcountLists(List<string> _accounts)
        {
            accounts = _accounts;
        }
    }

    private List<string> loginAccounts = new List<string>();

    public GameObject loginButtonPrefab;
    private string filePath = "";
    public Transform loginButtonContainer;
    public GameObject toggleKeyboard;

    public HandButtonUI confirmIDHandButton;

    private void Awake()
    {
        filePath = Path.Combine(Application.persistentDataPath, "CompanyAccounts.json");

        if (!File.Exists(filePath))
        {
            // Dispose closes the stream that File.Create opens, so later reads and WriteAllText
            // can open the file; the empty file is skipped by LoadAccounts.
            File.Create(filePath).Dispose();
        }

        LoadAccounts();
    }

    public void AddAccountName(string _accountName)
    {
        if (!string.IsNullOrEmpty(_accountName))
        {
            // Clearing first means the saved list holds only this name afterwards; a null or empty
            // name leaves the list, file and buttons unchanged.
            ClearStoredAccounts();

            loginAccounts.Add(_accountName);
            SaveAccounts();
            // Reloading rebuilds the button from the file just written, because
            // ClearStoredAccounts destroyed the old buttons.
            LoadAccounts();
            // SendMessage calls any ToggleActive method on the keyboard object's components and
            // passes the object itself; with no receiver nothing happens.
            toggleKeyboard.SendMessage("ToggleActive", toggleKeyboard, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void CreateAccountButton(string _accountName)
    {
        GameObject loginButton = GameObject.Instantiate(loginButtonPrefab, loginButtonContainer);
        loginButton.name = _accountName;
        TextMeshProUGUI loginTextDisplay = loginButton.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
        loginTextDisplay.text = _accountName;
        // Every created button overwrites this value, so after a load it holds the name created
        // last: the list's first entry, because LoadAccounts walks backwards.
        confirmIDHandButton.stringValue = _accountName; 
    }

    public void ClearStoredAccounts()
    {
        loginAccounts.Clear();
        SaveAccounts();
        DeleteButtonsInLoginContainer();
    }

    //Clear Gameobjects in login container.
    private void DeleteButtonsInLoginContainer()
    {
        int childs = loginButtonContainer.transform.childCount;
        for (int i = 0; i < childs; ++i)
        {
            Destroy(loginButtonContainer.transform.GetChild(i).gameObject);
        }
    }

    public void LoadAccounts()
    {
        if (File.Exists(filePath))
        {
            string dataAsJson = File.ReadAllText(filePath);
            if (!string.IsNullOrEmpty(dataAsJson))
            {
                AcountLists saveData = JsonUtility.FromJson<AcountLists>(dataAsJson);
                // The loaded list replaces the field, so later adds and saves work on it; for a
                // file listing A then B, the loop creates B's button and then A's.
                loginAccounts = saveData.accounts;
                for (int i = loginAccounts.Count - 1; i >= 0; --i)
                {
                    CreateAccountButton(loginAccounts[i]);
                }
            }
        }
    }

    public void SaveAccounts()
    {
        AcountLists saveData = new AcountLists(loginAccounts);
        string dataAsJson = JsonUtility.ToJson(saveData);
        File.WriteAllText(filePath, dataAsJson);
    }
}
