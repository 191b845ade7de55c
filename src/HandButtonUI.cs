/*
 * A touch button for hands. Two child trigger zones report a fingertip: entering the action zone
 * arms the button and tints it, and leaving the proximity zone fires it, so a press completes only
 * when the finger pulls back out. Firing sends a SendMessage call with one optional parameter to a
 * target found by reference or by name, clears the buttons in deActivationList and starts a shared
 * cooldown. Lock and cooldown flags on IXTELIX_OvrInputUtility suppress presses globally, and
 * three color flags choose which color remains after release.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class HandButtonUI : MonoBehaviour
{
    [Header("Basic Info")]
    public GameObject target;
    public string targetName;
    public string functionName;

    [Header("Send a parameter")]
    public bool bSendInt;
    public int intValue;
    public bool bSendFloat;
    public float floatValue;
    public bool bSendString;
    public string stringValue;

    [Header("Colors")]
    [SerializeField]
    private Color _buttonActionColor = new Color(0.24f, 0.72f, 0.98f, 1.0f);
    [SerializeField]
    private Image _image;              // image component
    public Color _buttonDefaultColor { get; set; }
    public bool isKeepActionColor;
    public bool isKeepActionColorPermanent;
    /// <summary>
    /// Toggle state for isKeepActionColor buttons: it flips each time the button is armed and is
    /// cleared by DeActivateButton.
    /// </summary>
    private bool isActionColorOn;
    public bool bIgnoreClickSoundWhileActive;
    private AudioSource enterSound, exitSound, selectedSound;

    [Header("Control")]
    public bool bDestroyThis;
    public bool bOverrideLock;
    public bool bStartInAction;
    /// <summary>
    /// True from arming in the action zone until the release in the proximity zone.
    /// </summary>
    private bool isInAction;

    [Header("Toggle Buttons Off")]
    public List<HandButtonUI> deActivationList = new List<HandButtonUI>();
    public GameObject _proximityZone, _actionZone;

    [Header("Sound")]
    public bool bSoundEnabled = true;

    [Header("Toggle GameObjects or Text Active/Inactive")]
    public GameObject activeInactiveTarget;
    public string activeInactiveMsg;

    private void Awake()
    {
        if (activeInactiveTarget == null)
        {
            // Defaults to this object so that activeInactiveMsg always has a receiver.
            activeInactiveTarget = this.gameObject;
        }

        if (_image != null)
        {
            // The image's starting color becomes the color to return to.
            _buttonDefaultColor = _image.color;
        }
        Init();
    }

    private void Init()
    {
        
        isInAction = false;
        // Collider sizing waits for layout, because the RectTransform size can still be zero in
        // the first frames.
        StartCoroutine(ResizeColliders());
        
        if (_proximityZone != null)
        {
            // Both zones feed the same handlers, which branch on each zone's triggerZone;
            // _actionZone is expected to be set whenever _proximityZone is.
            _proximityZone.GetComponent<HandButtonTriggerZone>().onEnter.AddListener(EnterZone);
            _proximityZone.GetComponent<HandButtonTriggerZone>().onExit.AddListener(ExitZone);
            _actionZone.GetComponent<HandButtonTriggerZone>().onEnter.AddListener(EnterZone);
            _actionZone.GetComponent<HandButtonTriggerZone>().onExit.AddListener(ExitZone);
        }

        if(bStartInAction)
        {
            UpdateColor(_buttonActionColor);
            // Marks the toggle as on, so the first arm flips it off.
            isActionColorOn = true;
        }
    }

    IEnumerator ResizeColliders()
    {
        // Polls once per frame until the layout gives a nonzero size.
        while(gameObject.GetComponent<RectTransform>().sizeDelta == Vector2.zero)
        {
            yield return null;
        }
        
        if (_proximityZone != null)
        {
            BoxCollider tempCol = _proximityZone.GetComponent<BoxCollider>();
            // Each zone's box matches the button's width and height and keeps its own depth.
            tempCol.size = new Vector3(gameObject.GetComponent<RectTransform>().sizeDelta.x, gameObject.GetComponent<RectTransform>().sizeDelta.y, tempCol.size.z);
            tempCol = _actionZone.GetComponent<BoxCollider>();
            tempCol.size = new Vector3(gameObject.GetComponent<RectTransform>().sizeDelta.x, gameObject.GetComponent<RectTransform>().sizeDelta.y, tempCol.size.z);
        }
    }

    private void EnterZone(HandButtonTriggerZone handButtonTriggerZone)
    {
        switch (handButtonTriggerZone.triggerZone)
        {
            case HandButtonTriggerZone.TriggerZone.PROXIMITY:
                // Entering proximity does nothing; this zone only matters on exit.
                break;

            case HandButtonTriggerZone.TriggerZone.ACTION:

                if (IXTELIX_OvrInputUtility.isHandButtonUILocked && !bOverrideLock)
                {
                    return;
                }

                // Arming happens once per press and not during the shared cooldown.
                if (!isInAction && !IXTELIX_OvrInputUtility.isHandButtonUIOnCooldown)
                {
                    UpdateColor(_buttonActionColor);
                    PlayEnter();
                    isInAction = true;
                    // With isKeepActionColorPermanent the flag stays on; otherwise it flips, for
                    // example off to on at the first press and back to off at the second.
                    isActionColorOn = isKeepActionColorPermanent || !isActionColorOn;
                }
                break;
        }
    }

    private void ExitZone(HandButtonTriggerZone handButtonTriggerZone)
    {
        switch (handButtonTriggerZone.triggerZone)
        {
            case HandButtonTriggerZone.TriggerZone.PROXIMITY:

                    if (IXTELIX_OvrInputUtility.isHandButtonUILocked && !bOverrideLock)
                    {
                        return;
                    }

                    if (isInAction)
                    {
                        // Fires only if the action zone was entered since the last release, then
                        // starts the shared cooldown.
                        SendMessage();
                        IXTELIXSingleton<IXTELIXSceneManager>.Instance.StartHandButtonUICoolDown();
                    }

                    // Cleared even when nothing was armed, so a finger that passes only through
                    // proximity leaves the button idle.
                    isInAction = false;
                // After release, permanent mode keeps the action color, keep mode shows the toggle
                // state, and otherwise the default color returns.
                if (isKeepActionColorPermanent)
                {
                    UpdateColor(_buttonActionColor);
                }
                else if (isKeepActionColor)
                {
                    if (isActionColorOn)
                    {
                        UpdateColor(_buttonActionColor);
                    }
                    else
                    {
                        UpdateColor(_buttonDefaultColor);
                    }
                }

                else
                {
                    UpdateColor(_buttonDefaultColor);
                }

                break;
        }
    }

    private void UpdateColor(Color _newColor)
    {
        if (_image != null)
        {
            _image.color = _newColor;
        }
    }

    protected virtual void SendMessage()
    {
        if (target == null)
        {
            // The name lookup runs only while no target is set, and a found object is kept for
            // later presses.
            target = GameObject.Find(targetName);
        }

        if (target != null && !string.IsNullOrEmpty(functionName))
        {
            // Buttons in the list are cleared before sending, so one choice can clear the others.
            DeActiveButtons();
            // Only the first set flag is used, in the order int, float, string; with none set, the
            // target object itself is passed.
            if (bSendInt)
            {
                target.SendMessage(functionName, intValue, SendMessageOptions.DontRequireReceiver);
            }
            else if (bSendFloat)
            {
                target.SendMessage(functionName, floatValue, SendMessageOptions.DontRequireReceiver);
            }
            else if (bSendString)
            {
                target.SendMessage(functionName, stringValue, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                target.SendMessage(functionName, target, SendMessageOptions.DontRequireReceiver);
            }

            if (!string.IsNullOrEmpty(activeInactiveMsg))
            {
                activeInactiveTarget.SendMessage(activeInactiveMsg, activeInactiveTarget, SendMessageOptions.DontRequireReceiver);
            }

            if (bDestroyThis)
            {
                // Destruction comes after the messages, so all of them are sent first.
                Destroy(this.gameObject);
            }
        }
    }

    public void DeActivateButton()
    {
        isActionColorOn = false;
        UpdateColor(_buttonDefaultColor);
    }

    private void DeActiveButtons()
    {
        for (int i = 0; i < deActivationList.Count; i++)
        {
            deActivationList[i].DeActivateButton();
        }
    }

    private void PlayEnter()
    {
        if (!bSoundEnabled || IXTELIX_OvrInputUtility.isHandButtonUIOnCooldown)
        {
            return;
        }

        // Toggle buttons can stay silent while they are on.
        if (bIgnoreClickSoundWhileActive && isActionColorOn)
        {
            return;
        }

        if (enterSound == null)
        {
            // The audio source is created on first use and then reused.
            enterSound = this.gameObject.AddComponent<AudioSource>();
            enterSound.playOnAwake = false;
            enterSound.clip = Resources.Load("Click_Standard_00") as AudioClip;
        }

        enterSound.Play();
    }

}
