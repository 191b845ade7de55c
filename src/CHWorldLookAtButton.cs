/*
 * Turns a UI image into a gaze or click button that calls a named method on a target through
 * SendMessage. Gazing starts a coroutine that fills the pressed image while the pointer stays and
 * drains it after the pointer leaves; the message is sent once the fill reaches 1. A pointer-down
 * or mouse-up click sends at once. The target is resolved by name on first use, a fill image is
 * built at runtime when none is assigned, and each sound gets an AudioSource on first play.
 * bEnabled, the optional distance limit and the image color gate and reflect the button's state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CHWorldLookAtButton : MonoBehaviour
{
    [Header("Basic Info")]

    public GameObject target;
    /// <summary>
    /// Used with GameObject.Find only while target is null. When both are empty, Awake makes this
    /// object the target.
    /// </summary>
    public string targetName;
    public string functionName;
    Image normalImage;
    public Image pressedImage;
    /// <summary>
    /// Makes OnPointerEnter return at once, so only a click can send.
    /// </summary>
    public bool bClickOnly;
    /// <summary>
    /// Moves the click from pointer-down to OnMouseUp, and the release must land within 5 pixels of
    /// the press.
    /// </summary>
    public bool bClickOnMouseUp;

    bool isPressed;
    Coroutine buttonPressCo;

    /// <summary>
    /// Only the first set flag, in the order int, float, string, this, is used. With none set, the
    /// target is passed as the argument to its own method.
    /// </summary>
    [Header("Send a parameter")]
    public bool bSendInt = false;
    public int intValue;
    public bool bSendFloat = false;
    public float floatValue;
    public bool bSendString = false;
    public string stringValue;
    public bool bSendThis = false;

    /// <summary>
    /// These extra methods get this button's object after the main message, but are skipped when an
    /// int, float or string was sent, because those branches return early.
    /// </summary>
    public List<string> functionNames = new List<string>();

    [Header("Message on exit")]
    public bool bSendOnExit;
    public string exitfunctionName;

    [Header("Sound")]
    public bool bSoundEnabled;

    AudioSource enterSound;
    AudioSource exitSound;
    AudioSource selectedSound;

    /// <summary>
    /// When bSendSingleMessage is false, a completed gaze sends every frame for as long as the
    /// pointer stays.
    /// </summary>
    [Header("Message Control")]
    public bool bSendSingleMessage = true;

    public bool resetFill = true;
    /// <summary>
    /// Fill gained or lost per second. At the default 0.05, an empty fill needs 20 seconds of gaze
    /// to reach 1.
    /// </summary>
    public float fillRate = 0.05f;

    [HideInInspector]
    public bool bEnabled = true;

    [Header("Colors")]
    public bool bToggleImageColor;
    public Color inactiveColor;
    public Color activeColor;

    /// <summary>
    /// Zero or less turns the distance check off. Otherwise the humanoid must be within this many
    /// units for gaze or click to act.
    /// </summary>
    [Header("Distance")]
    public int maxActivationDistance;

    public Color fillColor=Color.blue;

    EventTrigger trigger;

    void Awake()
    {
        if (target == null && string.IsNullOrEmpty(targetName))
        {
            target = gameObject;
        }

        normalImage = GetComponent<Image>();

        // With no fill image assigned, one is built from the FillerBox resource, and pressedImage
        // is set only when that coroutine finishes.
        if (pressedImage == null)
        {
            StartCoroutine(CreateFillerBox());
        }

        trigger = GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = gameObject.AddComponent<EventTrigger>();
        }
        // Reuses an existing EventTrigger or adds one, and routes PointerDown to MouseClick.
        trigger.AddListener(EventTriggerType.PointerDown, OnPointerDown);
    }

    IEnumerator CreateFillerBox()
    {
        // Waits frame by frame until layout gives the RectTransform a size, because the filler and
        // the collider copy that size.
        while (gameObject.GetComponent<RectTransform>().rect.size == Vector2.zero)
        {
            yield return null;
        }

        GameObject newFillerBox = Instantiate(Resources.Load("FillerBox") as GameObject);
        newFillerBox.transform.SetParent(transform);
        newFillerBox.transform.localEulerAngles = Vector3.zero;
        newFillerBox.transform.localScale = Vector3.one;
        newFillerBox.transform.localPosition = Vector3.zero;
        newFillerBox.GetComponent<RectTransform>().sizeDelta = gameObject.GetComponent<RectTransform>().rect.size;
        pressedImage = newFillerBox.GetComponent<Image>();
        pressedImage.color = fillColor;

        // A thin box collider matching the rect gives physics raycasts and OnMouseUp something to
        // hit.
        if (gameObject.GetComponent<BoxCollider>() == null)
        {
            BoxCollider tempCollider = gameObject.AddComponent<BoxCollider>();
            tempCollider.size = new Vector3(gameObject.GetComponent<RectTransform>().rect.size.x, gameObject.GetComponent<RectTransform>().rect.size.y, .001f);
        }
    }

    public void OnPointerEnter()
    {
        if (!bEnabled || bClickOnly)
            return;



        // The distance is measured from the humanoid returned by the humanoid manager to this
        // button's position.
        if(maxActivationDistance > 0 && Vector3.Distance(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid().transform.position, transform.position) > maxActivationDistance)
        {
            return;
        }

        isPressed = true;

        PlayEnter();

        // Restarting replaces any coroutine still draining from an earlier exit, so only one fill
        // runs at a time.
        if (buttonPressCo != null)
        {
            StopCoroutine(buttonPressCo);
            buttonPressCo = null;
        }

        buttonPressCo = StartCoroutine(OnButtonPress());
    }

    public void OnPointerExit()
    {
        isPressed = false;

        // Without bSendOnExit, exit only clears isPressed and lets the running coroutine drain the
        // fill.
        if (bSendOnExit)
        {
            if (bToggleImageColor)
            {
                normalImage.color = normalImage.color == inactiveColor ? activeColor : inactiveColor; ;
            }

            SendExitMessage();

            if (resetFill)
            {
                pressedImage.fillAmount = 0;
            }
        }
    }

    IEnumerator OnButtonPress()
    {
        if (target == null)
        {
            target = GameObject.Find(targetName);
        }

        // If no target is found, the coroutine ends at once and nothing fills.
        if (target != null)
        {
            // After each yielded frame the fill moves by fillRate * deltaTime: up while gazed at,
            // and down after exit until it reaches zero, which ends the coroutine without sending.
            // With fillRate 0.5 at 60 fps, each frame adds about 0.0083, so the fill reaches 1
            // after about 2 seconds.
            while (pressedImage.fillAmount < 1)
            {
                if (isPressed)
                {
                    yield return null;
                    pressedImage.fillAmount += fillRate * Time.deltaTime;
                }
                else
                {
                    if (pressedImage.fillAmount <= 0)
                    {
                        pressedImage.fillAmount = 0;
                        yield break;
                    }
                    else
                    {
                        yield return null;
                        pressedImage.fillAmount -= fillRate * Time.deltaTime;
                    }
                }
            }

            yield return null;

            if (bToggleImageColor)
            {
                normalImage.color = normalImage.color == inactiveColor ? activeColor : inactiveColor; ;
            }

            // Repeated sending stops when exit or a click clears isPressed.
            if (!bSendSingleMessage)
            {
                while (isPressed)
                {
                    yield return null;
                    SendMessage();
                }
            }
            else
            {
                SendMessage();
            }

            // Without resetFill, the image stays full after sending.
            if (resetFill)
            {
                pressedImage.fillAmount = 0;
            }
        }
    }

    private void OnPointerDown(BaseEventData data)
    {
        MouseClick();
    }

    Vector2 mousePos = Vector2.zero;
    void MouseClick()
    {
        // The press position is recorded even in mouse-up mode, so OnMouseUp can reject drags.
        mousePos = Input.mousePosition;

        if (bClickOnMouseUp)
        {
            return;
        }

        if (maxActivationDistance > 0 && Vector3.Distance(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid().transform.position, transform.position) > maxActivationDistance)
        {
            return;
        }

        ClickImmediately();
    }

    void OnMouseUp()
    {
        // A move of more than 5 pixels between press and release cancels the click.
        if (!bClickOnMouseUp || Vector2.Distance(mousePos, Input.mousePosition) > 5f)
        {
            return;
        }

        if (maxActivationDistance > 0 && Vector3.Distance(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid().transform.position, transform.position) > maxActivationDistance)
        {
            return;
        }

        ClickImmediately();
    }

    public void ClickImmediately()
    {
        // A disabled button still clicks while DoNotDestroyData reports the executive key as held.
        if (!bEnabled && !IXTELIXSingleton<DoNotDestroyData>.Instance.IsExecutiveKeyDown())
            return;

        // Clearing isPressed makes any running gaze coroutine drain, or stop repeating its sends.
        isPressed = false;

        if (target == null)
        {
            target = GameObject.Find(targetName);
        }

        if (bToggleImageColor)
        {
            normalImage.color = normalImage.color == inactiveColor ? activeColor : inactiveColor;
        }

        if (resetFill)
        {
            pressedImage.fillAmount = 0;
        }

        SendMessage();
    }

    public void SendMessage()
    {
        // Nothing plays or sends unless there is both a target and a method name.
        if (target != null && !string.IsNullOrEmpty(functionName))
        {
            PlaySelect();

            if (bSendInt)
            {
                target.SendMessage(functionName, intValue, SendMessageOptions.DontRequireReceiver);
                return;
            }
            else if (bSendFloat)
            {
                target.SendMessage(functionName, floatValue, SendMessageOptions.DontRequireReceiver);
                return;
            }
            else if (bSendString)
            {
                target.SendMessage(functionName, stringValue, SendMessageOptions.DontRequireReceiver);
                return;
            }
            else if (bSendThis)
            {
                target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                target.SendMessage(functionName, target, SendMessageOptions.DontRequireReceiver);
            }

            for(int i = 0; i < functionNames.Count; i++)
            {
                target.SendMessage(functionNames[i], gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void SendExitMessage()
    {
        if (target != null && !string.IsNullOrEmpty(exitfunctionName))
        {
            // The exit message always passes the target, whatever the parameter flags say.
            target.SendMessage(exitfunctionName, target, SendMessageOptions.DontRequireReceiver);
        }
    }

    void PlayEnter()
    {
        if (!bSoundEnabled)
            return;

        // Each sound gets its own AudioSource, added on first use and reused after that.
        if (enterSound == null)
        {
            enterSound = gameObject.AddComponent<AudioSource>();
            enterSound.clip = Resources.Load("Click_Standard_00") as AudioClip;
        }

        enterSound.Play();
    }

    void PlayExit()
    {
        if (!bSoundEnabled)
            return;

        if (exitSound == null)
        {
            exitSound = gameObject.AddComponent<AudioSource>();
            exitSound.clip = Resources.Load("Click_Standard_01") as AudioClip;
        }

        exitSound.Play();
    }

    void PlaySelect()
    {
        if (!bSoundEnabled)
            return;

        if (selectedSound == null)
        {
            selectedSound = gameObject.AddComponent<AudioSource>();
            selectedSound.clip = Resources.Load("Slide_Soft_00") as AudioClip;
        }

        selectedSound.Play();
    }

    public void SetActive(bool _isActive)
    {
        // The enabled state and the color are set together, so the color matches bEnabled.
        bEnabled = _isActive;
        isPressed = false;
        normalImage = GetComponent<Image>();
        normalImage.color = _isActive ? activeColor : inactiveColor;
    }

    public void ToggleActive()
    {
        // The state is read back from the color. Anything other than activeColor becomes active,
        // so a button showing inactiveColor flips to enabled.
        bool active = normalImage.color == activeColor ? false : true;
        bEnabled = active;
        isPressed = false;
        normalImage = GetComponent<Image>();
        normalImage.color = active ? activeColor : inactiveColor;
    }
}
