/*
 * Runs actions later as coroutines on one scene instance: DelayFunction after a number of seconds,
 * DelayFunctionUntil once a predicate turns false. Instance is set in Awake, so the last copy
 * awakened wins.
 */
using System;
using System.Collections;
using UnityEngine;

public class FunctionDelayer : MonoBehaviour
{
    private static FunctionDelayer mInstance;

    public static FunctionDelayer Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
    }

    public void DelayFunction(Action aFunctionToDelay, Single aTime)
    {
        StartCoroutine(DoDelay(aFunctionToDelay, aTime));
    }

    public void DelayFunctionUntil(Action aFunctionToDelay, Func<Boolean> aShouldWait)
    {
        StartCoroutine(DoDelayUntil(aFunctionToDelay, aShouldWait));
    }

    private IEnumerator DoDelayUntil(Action aFunctionToDelay, Func<Boolean> aShouldWait)
    {
        // The predicate is checked before the first yield, so if it is already false the action
        // runs within the same call.
        while (aShouldWait())
        {
            yield return null;
        }

        aFunctionToDelay();
    }

    private IEnumerator DoDelay(Action aFunctionToDelay, Single aTime)
    {
        yield return new WaitForSeconds(aTime);

        aFunctionToDelay();
    }
}
