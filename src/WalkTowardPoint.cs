/*
 * Turns a cursor hover into a selection: entering starts a 0.1 s timer that, unless the cursor
 * exits first, raises onEnter with this point and then hides its mesh and collider. Exiting early
 * stops the timer, so only hovers lasting the full delay select.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class WalkTowardPoint : MonoBehaviour {
    public class WalkTowardTriggerArgsEvent : UnityEvent<WalkTowardPoint> { }; // WalkTowardPoint must match the type of the first parameter in a script where this object is used.
    public WalkTowardTriggerArgsEvent onEnter = new WalkTowardTriggerArgsEvent();
    public WalkTowardTriggerArgsEvent onExit = new WalkTowardTriggerArgsEvent();
    /// <summary>
    /// Non-null while the hover timer runs, which keeps repeated enter calls from starting a second
    /// timer.
    /// </summary>
    Coroutine beginSelectionCo;

    public void OnCursorEnter() {
        if (beginSelectionCo == null) {
            beginSelectionCo = StartCoroutine(BeginSelection());
        }
    }

    IEnumerator BeginSelection() {
        print("begin selection");
        yield return new WaitForSeconds(.1f);
        onEnter.Invoke(this);
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<Collider>().enabled = false;
        print("selection made");
        beginSelectionCo = null;
    }

    public void OnCursorExit() {
        if (beginSelectionCo != null) {
            // Clearing the handle lets the next cursor entry start a new timer.
            StopCoroutine(beginSelectionCo);
            beginSelectionCo = null;
        }
    }
}
