/*
 * A gaze key for a virtual keyboard. Looking at it fills a FillerBox overlay, and once the fill is
 * full it sends the object's own name as a string to the target, once or every frame while the
 * gaze stays. Unlike LookAtButton, looking away resets the fill at once and stops the press, so
 * each key needs one unbroken gaze.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LookAtKeyboard : MonoBehaviour
{
    [Header("Basic Info")]
    public GameObject target;
    public string targetName;
    public string functionName;

    Image normalImage;
    Image pressedImage;
    EventTrigger trigger;
    bool isPressed;

    [Header("Message Control")]
    public bool bSendSingleMessage;
    public bool resetFill;
    Coroutine buttonPressCo;

    [Header("Sound")]
    public bool bSoundEnabled = true;
    string stringValue;
    AudioSource enterSound, exitSound, selectedSound;

    public float fillRate = 0.05f;


    private void Awake()
    {
        normalImage = GetComponent<Image>();
        // The filler copies sizeDelta right away, without waiting for layout.
        CreateFillerBox();
        // The key's object name is the text it types.
        stringValue = gameObject.name;
        trigger = gameObject.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = gameObject.AddComponent<EventTrigger>();
        }
        trigger.AddListener(EventTriggerType.PointerEnter, OnPointerEnter);
        trigger.AddListener(EventTriggerType.PointerExit, OnPointerExit);
    }
    private void CreateFillerBox()
    {
        GameObject go = Instantiate(Resources.Load("FillerBox") as GameObject);
        go.transform.SetParent(transform);
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<RectTransform>().sizeDelta = gameObject.GetComponent<RectTransform>().sizeDelta;
        pressedImage = go.GetComponent<Image>();
    }
    private void OnPointerEnter(BaseEventData data)
    {
        isPressed = true;
        PlayEnter();

        if (buttonPressCo != null)
        {
            StopCoroutine(buttonPressCo);
            buttonPressCo = null;
        }

        buttonPressCo = StartCoroutine(OnButtonPress());
    }

    private void OnPointerExit(BaseEventData data)
    {
        isPressed = false;
        // Clearing the fill and stopping the coroutine makes a broken gaze start again from empty.
        pressedImage.fillAmount = 0f;
        if (buttonPressCo != null)
        {
            StopCoroutine(buttonPressCo);
            buttonPressCo = null;
        }
    }

    IEnumerator OnButtonPress()
    {
        if (target == null)
        {
            target = GameObject.Find(targetName);
        }

        if (target != null)
        {
            // With fillRate 0.05, the fill needs 20 steps of 0.05 s, about one second of steady
            // gaze.
            while (pressedImage.fillAmount < 1f)
            {

                yield return new WaitForSeconds(fillRate);
                pressedImage.fillAmount += fillRate;

            }

            yield return new WaitForSeconds(fillRate);


            // In repeat mode, the key sends every frame while the gaze stays, like a held key.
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
                // Without resetFill, the bar stays full after the single send until the pointer
                // leaves.
                if (resetFill)
                {
                    pressedImage.fillAmount = 0f;
                }
                SendMessage();
            }

        }
    }

    /// <summary>
    /// Called only from OnButtonPress after the target has been found.
    /// </summary>
    void SendMessage()
    { 
            PlaySelect();
            
                target.SendMessage(functionName, stringValue, SendMessageOptions.DontRequireReceiver);
            
       
    }

    private void PlayEnter()
    {
        if (!bSoundEnabled)
        {
            return;
        }

        if (enterSound == null)
        {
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
