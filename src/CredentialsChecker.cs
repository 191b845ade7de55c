/*
 * Checks an email and numeric code against a web endpoint and, on a valid reply, fills in the
 * user's name and company. ValidateCredentials clears the marks and requires both fields, then
 * LookUpKey parses the code. CheckUserCredentials starts the VerifyUserWithServer coroutine. A
 * non-empty reply goes to SaveUserCredentials, which parses it with LitJson, passes it to the
 * DoNotDestroyData singleton, ticks the marks and calls FillCredentials to lock the inputs and
 * show the arrows. Failures show the X marks.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
using LitJson;
using TranscriptHandler;
using UnityEngine.Assertions;
using UnityEngine.Video;

public class CredentialsChecker : MonoBehaviour
{
    [Header("Input Fields")]
    public TMP_InputField emailInputField;
    public TMP_InputField keyInputField;
    public TMP_InputField nameInputField;
    public TMP_InputField companyInputField;

    [Header("Check Marks")]
    public GameObject emailCheck;
    public GameObject keyCheck;
    public GameObject nameCheck;
    public GameObject companyCheck;

    [Header("X Marks")]
    public GameObject emailX;
    public GameObject keyX;

    [Header("Navigation Arrows")]
    public GameObject BackArrow;
    public GameObject NextArrow;

    [Header("Validate Button")]
    public Button ValidateButton;

    /// <summary>
    /// Handle of the running server check, kept so OnDestroy can stop it.
    /// </summary>
    private Coroutine getRequestCo;

    private int testKey;
    private bool testBypass;
    private UserInfo foundUserInfo;
    /// <summary>
    /// Once true, any later VerifyUserWithServer call skips its loop and sends no request.
    /// </summary>
    private bool userVerified = false;

    /// <summary>
    /// Target type for LitJson's JsonMapper; the reply's keys must match these property names for
    /// the values to be filled.
    /// </summary>
    public class UserInfo {
        public int ConferenceID {get; set;}
        public int UserID {get; set;}
        public string FullName { get; set; }
        public string Title { get; set; }
        public string Company { get; set; }
        public string CompanyLocation { get; set; }
        public bool VrLicense { get; set; }
        public bool PcLicense { get; set; }
        public int Role { get; set; }
    }
    private void Start()
    {
        if (!JsonUtil.Initialized)
        {
            JsonUtil.Initialize();
        }
        testKey = UnityEngine.Random.Range(10000, 99999);
        emailCheck.SetActive(false);
        keyCheck.SetActive(false);
        nameCheck.SetActive(false);
        companyCheck.SetActive(false);

        // The arrows stay hidden until FillCredentials shows them after a successful check.
        BackArrow.SetActive(false);
        NextArrow.SetActive(false);
    }

    

    private string testEmail = "tester@mail.example";

    private void Update()
    {
    }

    private void OnDestroy()
    {
        if (getRequestCo != null) StopCoroutine(getRequestCo);
    }

    private void ClearIndicators()
    {
        emailCheck.SetActive(false);
        emailX.SetActive(false);

        keyCheck.SetActive(false);
        keyX.SetActive(false);

        nameCheck.SetActive(false);
        companyCheck.SetActive(false);
    }


    public void ValidateCredentials()
    {
        ClearIndicators();
        // With testBypass set, blank fields still go on to LookUpKey, where an empty code fails to
        // parse and shows the X marks.
        if (string.IsNullOrEmpty(emailInputField.text) || string.IsNullOrEmpty(keyInputField.text))
        {
            if (!testBypass)
            {
                Debug.Log("Email or Code Input field was blank or null");
                return;
            }
        }
        LookUpKey();
    }

    private void LookUpKey()
    {

        // Both inputs are lowercased, and the code must parse as an int: "0123" is sent as 123,
        // while "12a" shows the X marks without any request.
        string inputEmail = emailInputField.text.ToLower();
        string inputCode = keyInputField.text.ToLower();
        int code;
        if (!int.TryParse(inputCode, out code))
        {
            InvalidCredentials();
            return;
        }
        CheckUserCredentials(inputEmail, code);
    }

    private void InvalidCredentials()
    {
        emailCheck.SetActive(false);
        emailX.SetActive(true);

        keyCheck.SetActive(false);
        keyX.SetActive(true);
    }

    private void FillCredentials()
    {
        // Name and company are written and ticked only when the reply holds them; empty values
        // leave those fields as they were.
        if (!string.IsNullOrEmpty(foundUserInfo.FullName))
        {
            nameInputField.GetComponent<IXTELIXInputFieldMessenger>().SetPlayerName(foundUserInfo.FullName);

            nameInputField.text = foundUserInfo.FullName;
            nameCheck.SetActive(true);
        }

        if (!string.IsNullOrEmpty(foundUserInfo.Company))
        {
            companyInputField.GetComponent<IXTELIXInputFieldMessenger>().SetPlayerName(foundUserInfo.Company);

            companyInputField.text = foundUserInfo.Company;
            companyCheck.SetActive(true);
        }

        // Disables the button and relabels its child named Text if that child has a legacy Text
        // component; email and code are then locked so the verified values stay fixed.
        ValidateButton.interactable = false;
        GameObject go = ValidateButton.gameObject.GetChildByName("Text");
        if (null != go)
        {
            Text t = go.GetComponent<Text>();
            if (null != t)
            {
                t.text = "User Validated!";
            }
        }

        emailInputField.interactable = false;
        keyInputField.interactable = false;

        NextArrow.SetActive(true);
        BackArrow.SetActive(true);
    }

    public void CheckUserCredentials(string userEmail, int userCode)
    {
        getRequestCo = StartCoroutine(VerifyUserWithServer(userEmail, userCode));
    }

    public void SaveUserCredentials(string aParams)
    {
        // The parsed object replaces foundUserInfo only when it is not null; it is also handed to
        // the DoNotDestroyData singleton whenever that instance exists.
        UserInfo _userInfo = JsonMapper.ToObject<UserInfo>(aParams);

        if (null != _userInfo)
        {
            foundUserInfo = _userInfo;
        }

        DoNotDestroyData doNotDestroy = IXTELIXSingleton<DoNotDestroyData>.Instance;
        if (null != doNotDestroy)
        {
            doNotDestroy.SaveUserInfo(_userInfo);
        }

        // Resets every mark and then ticks email and code, before FillCredentials ticks name and
        // company where it has values.
        ClearIndicators();
        emailCheck.SetActive(true);
        keyCheck.SetActive(true);
        FillCredentials();
    }

    private IEnumerator VerifyUserWithServer(string userEmail, int userCode)
    {
        // The email and code are appended after this base as two path segments.
        string formattedURL = "https://conference.example/api/attendeeinfo/";
        bool bCheckDone = false;
        // A network error only logs and sends the same request again on the next pass; every other
        // outcome sets bCheckDone and ends the loop.
        while (!userVerified && !bCheckDone)
        {
            string uri = formattedURL + userEmail + "/" + userCode;

            using (UnityWebRequest webRequest = UnityWebRequest.Get(uri))
            {
                yield return webRequest.SendWebRequest();

                // The last segment after splitting on '/' is the code, used only as a prefix in
                // the error log.
                string[] pages = uri.Split('/');
                Debug.Log("Verifying User Credentials");
                
                int page = pages.Length - 1;

                if (webRequest.isNetworkError)
                {
                    Debug.Log(pages[page] + ": Error: " + webRequest.error);
                }
                else
                { 
                    string fileContent = webRequest.downloadHandler.text;

                    // A reply counts as valid when there is no HTTP error and the body is neither
                    // empty nor a lone CRLF.
                    if (!webRequest.isHttpError && !String.IsNullOrEmpty(fileContent) && (fileContent != "\r\n"))
                    {
                        LoadFileParameter p = new LoadFileParameter();
                        p.URL = "";
                        p.fileContent = fileContent;
                        // Both flags are set before SaveUserCredentials, so the loop ends after
                        // this pass.
                        userVerified = true;
                        bCheckDone = true;
                        SaveUserCredentials(fileContent);
                        Debug.Log("Saving User Credentials");
                    }

                    else if (!userVerified)
                    {
                        // HTTP errors and empty bodies end the loop and show the X marks.
                        bCheckDone = true;
                        InvalidCredentials();
                    }
                }
            }
        }
    }
}
