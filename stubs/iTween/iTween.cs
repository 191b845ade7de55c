// Stand-in for iTween (iTween tweening library): MoveTo, RotateTo and ValueTo run as a component on the target, advanced each frame by the player loop.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutExpo
    }

    private enum Kind
    {
        Move,
        Rotate,
        Value
    }

    private Kind mKind;
    private string mName;
    private float mTime;
    private float mElapsed;
    private bool mIsLocal;
    private bool mStarted;
    private bool mStopped;
    private Vector3 mFrom;
    private Vector3 mTo;
    private float mFromValue;
    private float mToValue;
    private string mOnUpdate;
    private string mOnComplete;
    private GameObject mOnCompleteTarget;

    public static Hashtable Hash(params object[] aArgs)
    {
        Hashtable table = new Hashtable();
        // An odd number of arguments drops the last, unpaired one here. iTween's own Hash logs an
        // error and returns null for an odd count.
        for (int i = 0; i + 1 < aArgs.Length; i += 2)
        {
            table[((string)aArgs[i]).ToLowerInvariant()] = aArgs[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject aTarget, Hashtable aArgs)
    {
        iTween tween = Launch(aTarget, aArgs, Kind.Move);
        tween.mTo = (Vector3)aArgs["position"];
    }

    public static void RotateTo(GameObject aTarget, Hashtable aArgs)
    {
        iTween tween = Launch(aTarget, aArgs, Kind.Rotate);
        tween.mTo = (Vector3)aArgs["rotation"];
    }

    public static void ValueTo(GameObject aTarget, Hashtable aArgs)
    {
        iTween tween = Launch(aTarget, aArgs, Kind.Value);
        tween.mFromValue = Convert.ToSingle(aArgs["from"]);
        tween.mToValue = Convert.ToSingle(aArgs["to"]);
        tween.mOnUpdate = aArgs["onupdate"] as string;
    }

    public static void StopByName(GameObject aTarget, string aName)
    {
        foreach (iTween tween in aTarget.GetComponents<iTween>())
        {
            if (tween.mName == aName && !tween.mStopped)
            {
                tween.Stop();
            }
        }
    }

    private static iTween Launch(GameObject aTarget, Hashtable aArgs, Kind aKind)
    {
        foreach (iTween running in aTarget.GetComponents<iTween>())
        {
            if (running.mKind == aKind && !running.mStopped)
            {
                running.Stop();
            }
        }
        iTween tween = aTarget.AddComponent<iTween>();
        tween.mKind = aKind;
        tween.mName = aArgs["name"] as string;
        tween.mTime = aArgs.ContainsKey("time") ? Convert.ToSingle(aArgs["time"]) : 1f;
        tween.mIsLocal = aArgs.ContainsKey("islocal") && (bool)aArgs["islocal"];
        tween.mOnComplete = aArgs["oncomplete"] as string;
        tween.mOnCompleteTarget = aArgs["oncompletetarget"] as GameObject ?? aTarget;
        return tween;
    }

    private void Stop()
    {
        mStopped = true;
        Destroy(this);
    }

    private void Update()
    {
        if (mStopped)
        {
            return;
        }
        if (!mStarted)
        {
            mStarted = true;
            if (mKind == Kind.Move)
            {
                mFrom = mIsLocal ? transform.localPosition : transform.position;
            }
            else if (mKind == Kind.Rotate)
            {
                mFrom = mIsLocal ? transform.localEulerAngles : transform.eulerAngles;
            }
        }
        else
        {
            mElapsed += Time.deltaTime;
        }
        float percent = mTime > 0 ? Mathf.Clamp01(mElapsed / mTime) : 1f;
        // Every tween in this stub eases out exponentially, whatever easetype is passed, and it
        // reads no delay argument. iTween applies both.
        Apply(percent >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * percent));
        if (percent >= 1f)
        {
            Stop();
            if (mOnComplete != null)
            {
                mOnCompleteTarget.SendMessage(mOnComplete, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    private void Apply(float aEased)
    {
        if (mKind == Kind.Move)
        {
            Vector3 position = mFrom + (mTo - mFrom) * aEased;
            if (mIsLocal)
            {
                transform.localPosition = position;
            }
            else
            {
                transform.position = position;
            }
        }
        else if (mKind == Kind.Rotate)
        {
            Vector3 euler = new Vector3(AngleLerp(mFrom.x, mTo.x, aEased), AngleLerp(mFrom.y, mTo.y, aEased), AngleLerp(mFrom.z, mTo.z, aEased));
            if (mIsLocal)
            {
                transform.localEulerAngles = euler;
            }
            else
            {
                transform.eulerAngles = euler;
            }
        }
        else if (mOnUpdate != null)
        {
            gameObject.SendMessage(mOnUpdate, mFromValue + (mToValue - mFromValue) * aEased, SendMessageOptions.DontRequireReceiver);
        }
    }

    private static float AngleLerp(float aFrom, float aTo, float aT)
    {
        float delta = (aTo - aFrom) % 360f;
        if (delta > 180f)
        {
            delta -= 360f;
        }
        else if (delta < -180f)
        {
            delta += 360f;
        }
        return aFrom + delta * aT;
    }
}
