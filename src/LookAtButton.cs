/*
 * A gaze button. While the pointer stays on it, a fill image grows by fillRate every fillRate
 * seconds; when the fill is full, the button sends a SendMessage call with one optional parameter
 * to its target, either once or every frame while the gaze stays. Looking away drains the fill at
 * the same pace, so a short glance does not fire. The fill image is the first child's Image or a
 * FillerBox prefab built from Resources once the layout has a size, and bEnabled blocks new
 * presses.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LookAtButton : MonoBehaviour
{
    [Header("Basic Info")]
    public GameObject target;
    public string targetName;
    public string functionName;

    Image normalImage;
    Image pressedImage;
    EventTrigger trigger;
    bool isPressed;
    /// <summary>
    /// Serves as both the fill step and the wait between steps; with 0.05, a full fill takes 20
    /// steps, about one second.
    /// </summary>
    public float fillRate = 0.05f;
    public Color fillColor = Color.red;

    [Header("Message Control")]
    public bool bSendSingleMessage;
    public bool resetFill;
    Coroutine buttonPressCo;

    [Header("Send a parameter")]
    public bool bSendInt;
    public int intValue;
    public bool bSendFloat;
    public float floatValue;
    public bool bSendString;
    public string stringValue;

    [Header("Sound")]
    public bool bSoundEnabled = true;
    [HideInInspector]
    public bool bEnabled = true;
    AudioSource enterSound, exitSound, selectedSound;

    private void Awake()
    {
        normalImage = GetComponent<Image>();

        // Without an Image on a child, a filler is built later, so pressedImage stays null until
        // then.
        if (transform.childCount == 0)
        {
            if (pressedImage == null)
            {
                StartCoroutine(CreateFillerBox());
            }
        }
        else
        {
            pressedImage = transform.GetChild(0).gameObject.GetComponent<Image>();
            if (pressedImage == null)
            {
                StartCoroutine(CreateFillerBox());
            }
        }

        // Colors only a child image here; a built filler gets its color when it is made.
        if (pressedImage != null)
        {
            pressedImage.color = fillColor;
        }

        trigger = gameObject.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = gameObject.AddComponent<EventTrigger>();
        }
        trigger.AddListener(EventTriggerType.PointerEnter, OnPointerEnter);
        trigger.AddListener(EventTriggerType.PointerExit, OnPointerExit);
    }

    IEnumerator CreateFillerBox()
    {
         // Waits for layout so the filler can copy a nonzero rect size.
         while (gameObject.GetComponent<RectTransform>().rect.size == Vector2.zero)
        {
            yield return null;
        }
        GameObject go = Instantiate(Resources.Load("FillerBox") as GameObject);
        // The local pose is reset after parenting so the filler lies exactly over the button.
        go.transform.SetParent(transform);
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<RectTransform>().sizeDelta = gameObject.GetComponent<RectTransform>().rect.size;
        pressedImage = go.GetComponent<Image>();
        pressedImage.color = fillColor;
    }

    private void OnPointerEnter(BaseEventData data)
    {
        if(!bEnabled)
        {
            return;
        }

        isPressed = true;
        PlayEnter();

        // A new gaze restarts the press coroutine and keeps the current fill, so only one
        // coroutine drives the fill at a time.
        if(buttonPressCo != null)
        {
            StopCoroutine(buttonPressCo);
            buttonPressCo = null;
        }

        buttonPressCo = StartCoroutine(OnButtonPress());
    }

    private void OnPointerExit(BaseEventData data)
    {
        // Exit only clears the flag; the running coroutine drains the fill and ends when it
        // reaches zero.
        isPressed = false;
    }

    IEnumerator OnButtonPress()
    {
        if (target == null)
        {
            target = GameObject.Find(targetName);
        }

        if (target != null)
        {
            // Each pass adds or removes one step depending on gaze; for example, with fillRate
            // 0.05, ten steps in and four steps out leave 0.3.
            while (pressedImage.fillAmount < 1f)
            {
                if(isPressed)
                {
                    yield return new WaitForSeconds(fillRate);
                    pressedImage.fillAmount += fillRate;
                }
                else
                {
                    // Once the fill is fully drained without gaze, the press is abandoned and
                    // nothing is sent.
                    if(pressedImage.fillAmount <= 0f)
                    {
                        yield break;
                    }
                    pressedImage.fillAmount -= fillRate;
                    yield return new WaitForSeconds(fillRate);
                }
                
            }
            
            yield return new WaitForSeconds(fillRate);
            

            // Unless resetFill clears it, the fill is left full, so the next gaze sends again
            // after a single fillRate wait without refilling.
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
                if (resetFill)
                {
                    // Clearing the fill makes the next gaze refill fully before firing again.
                    pressedImage.fillAmount = 0f;
                }
                SendMessage();
            }
            
        }
    }

    /// <summary>
    /// Public, so other code can fire the button directly; a name lookup for the target happens
    /// only in OnButtonPress.
    /// </summary>
    public void SendMessage()
    {
        if (target != null && !string.IsNullOrEmpty(functionName))
        {
            PlaySelect();
            // Flag precedence is int, float, string, and then the target object itself.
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
            
        }
    }

    private void PlayEnter()
    {
        if (!bSoundEnabled)
        {
            return;
        }

        if (enterSound == null)
        {
            // Each sound gets its own AudioSource, created on first use.
            enterSound = this.gameObject.AddComponent<AudioSource>();
            enterSound.clip = Resources.Load("Click_Standard_00") as AudioClip;
        }

        enterSound.Play();
    }

    private void PlayExit()
    {
        if (!bSoundEnabled)
        {
            return;
        }

        if (exitSound == null)
        {
            exitSound = this.gameObject.AddComponent<AudioSource>();
            exitSound.clip = Resources.Load("Click_Standard_01") as AudioClip;
        }

        exitSound.Play();
    }

    private void PlaySelect()
    {
        if (!bSoundEnabled)
        {
            return;
        }

        if (selectedSound == null)
        {
            selectedSound = this.gameObject.AddComponent<AudioSource>();
            selectedSound.clip = Resources.Load("Slide_Soft_00") as AudioClip;
        }

        selectedSound.Play();
    }
}
