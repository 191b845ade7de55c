/*
 * Makes a 3D object a gaze or mouse button that calls a named method on a target through
 * SendMessage. Gazing spawns a highlight child and starts a coroutine that grows the object's
 * scale until its x reaches growSize, then restores the scale captured in Awake and sends. Leaving
 * removes the highlight and lets the coroutine shrink the object back without sending. A
 * mouse-down sends at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CHWorldLookAtButton3D : MonoBehaviour
{
    [Header("Basic Info")]

    public GameObject target;
    public string targetName;
    public string functionName;
    Vector3 startSize;
    /// <summary>
    /// If this is not above the starting x scale, the grow loop is skipped and the send follows
    /// after one frame.
    /// </summary>
    public float growSize;

    bool isPressed;
    Coroutine buttonPressCo;

    [Header("Send a parameter")]
    public bool bSendInt = false;
    public int intValue;
    public bool bSendFloat = false;
    public float floatValue;
    public bool bSendString = false;
    public string stringValue;
    public bool bSendThis = false;

    [Header("Message Control")]
    public bool bSendSingleMessage = true;

    public bool resetFill = true;
    /// <summary>
    /// Scale units added or removed per second during gaze.
    /// </summary>
    public float fillRate = 0.05f;

    [HideInInspector]
    public bool bEnabled = true;

    [Header("Highlight Prefab")]
    public GameObject highlightObjPrefab;

    public bool bKeepMeshRenderOff = false;

    [Header("Sound")]
    public bool bSoundEnabled = true;

    AudioSource enterSound;
    AudioSource exitSound;
    AudioSource selectedSound;

    GameObject storedHighlightObj;
    GameObject StoredHighlightObj
    {
        get
        {
            return storedHighlightObj;
        }
        set
        {           
			storedHighlightObj = value;
        }
    }

    void Awake()
    {
        // Captures the resting scale that shrinking stops at and that each completed gaze
        // restores.
        startSize = transform.localScale;
    }

    public void OnPointerEnter()
    {
        if (!bEnabled)
            return;

        isPressed = true;

        PlayEnter();

        if (buttonPressCo != null)
        {
            StopCoroutine(buttonPressCo);
            buttonPressCo = null;
        }

        // Any old highlight is destroyed before a new one is made, so repeated enters leave only
        // one.
        CreatedHighlightObj();

        buttonPressCo = StartCoroutine(OnButtonPress());
    }

    public void OnPointerExit()
    {
        DestroyHighlightObj();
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
            // Progress is tracked on the x scale only. After each yielded frame it grows by
            // fillRate * deltaTime while gazed at, or shrinks after exit until it reaches the
            // starting x, which ends the coroutine without sending. With a start of 1, growSize
            // 1.2 and fillRate 0.1, the target is reached after about 2 seconds.
            while (transform.localScale.x < growSize)
            {
                if (isPressed)
                {
                    yield return null;
                    float tx = transform.localScale.x + (fillRate * Time.deltaTime);
                    float ty = transform.localScale.y + (fillRate * Time.deltaTime);
                    float tz = transform.localScale.z + (fillRate * Time.deltaTime);
                    transform.localScale = new Vector3(tx, ty, tz);
                }
                else
                {
                    if (transform.localScale.x <= startSize.x)
                    {
                        transform.localScale = startSize;
                        DestroyHighlightObj();
                        yield break;
                    }
                    else
                    {
                        yield return null;
                        float tx = transform.localScale.x - (fillRate * Time.deltaTime);
                        float ty = transform.localScale.y - (fillRate * Time.deltaTime);
                        float tz = transform.localScale.z - (fillRate * Time.deltaTime);
                        transform.localScale = new Vector3(tx, ty, tz);
                    }
                }
            }

            yield return null;

            // The scale snaps back and the highlight is removed before any message goes out.
            transform.localScale = startSize;
            DestroyHighlightObj();

            if (!bSendSingleMessage)
            {
                // Repeated sending continues every frame until exit or a mouse-down clears
                // isPressed.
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
                    transform.localScale = startSize;
                }

                SendMessage();
            }
        }
    }

    /// <summary>
    /// Mouse-down sends at once, and clearing isPressed stops any gaze in progress from completing
    /// or repeating.
    /// </summary>
    private void OnMouseDown()
    {
        if (target == null)
        {
            target = GameObject.Find(targetName);
        }

        isPressed = false;

        if (resetFill)
        {
            transform.localScale = startSize;
        }
        SendMessage();
        print("mouse down");
    }

    public void SendMessage()
    {
        if (target != null && !string.IsNullOrEmpty(functionName))
        {
            // Plays the select sound, then sends one message whose argument comes from the first
            // set flag, or the target itself when none is set.
            PlaySelect();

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
            else if (bSendThis)
            {
                target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                target.SendMessage(functionName, target, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void CreatedHighlightObj()
    {
        // destory first
        DestroyHighlightObj();

        if (highlightObjPrefab != null)
        {
            // Parented to this object, so the highlight moves and scales with it while it grows.
            StoredHighlightObj = Instantiate(highlightObjPrefab, transform);
            Utilities.CopyTransform(StoredHighlightObj.transform, highlightObjPrefab.transform, false);
        }
    }

    void DestroyHighlightObj()
    {
        // Runs on exit, before each new highlight and when a gaze ends, so it is also called when
        // no highlight exists.
        Utilities.DestroyObject(StoredHighlightObj);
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
}
