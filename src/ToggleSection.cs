/*
 * Collapses or expands a UI section. It hides or shows a set of objects, switches the parent
 * LayoutElement's minHeight between its starting value and collapseSize, and flips an optional
 * arrow vertically. Start records the starting height and shows the section; ToggleDisplayState
 * switches between the two states.
 */
using UnityEngine;
using UnityEngine.UI;
public class ToggleSection : MonoBehaviour
{
    enum DisplayState
    {
        SHOW = 1,
        HIDE = 2
    }

    [Header("Parent Layout Element")]
    public LayoutElement parentLayout;

    [Header("Objects To Toggle")]
    public GameObject[] objectsToToggle;

    [Header("Arrow Toggle")]
    public GameObject arrowGO;

    [Header("Collapse Size")]
    public float collapseSize;

    private DisplayState _myState = DisplayState.SHOW;
    private float _restoreHeight;
    void Start()
    {
        // The height is captured before any collapse, because it is the value restored on every
        // show.
        _restoreHeight = parentLayout.minHeight;
        UpdateDisplay(DisplayState.SHOW);
    }

    void Update()
    {

    }

    public void ToggleDisplayState()
    {
        // The state is recorded before the display changes, so the next call flips back the other
        // way.
        UpdateDisplay((_myState == DisplayState.SHOW) ? DisplayState.HIDE : DisplayState.SHOW);
    }

    private void UpdateDisplay(DisplayState _dsIn)
    {
        _myState = _dsIn;

        if (_dsIn == DisplayState.SHOW)
        {
            ChangeDisplayState();
        }
        else if (_dsIn == DisplayState.HIDE)
        {
            ChangeDisplayState(false);
        }
        else
        {
            ChangeDisplayState();
        }
    }

    private void ChangeDisplayState(bool _show = true)
    {
        // With no objects to toggle, neither the height nor the arrow changes, though _myState
        // still flips.
        if (null != objectsToToggle && objectsToToggle.Length > 0)
        {
            foreach (GameObject go in objectsToToggle)
            {
                go.SetActive(_show);
            }

            if (_show)
            {
                parentLayout.minHeight = _restoreHeight;
                if (null != arrowGO)
                {
                    arrowGO.transform.localScale = new Vector3(1, 1, 1);
                }
            }
            else
            {
                parentLayout.minHeight = collapseSize;
                if (null != arrowGO)
                {
                    // A y scale of -1 mirrors the arrow upside down to mark the collapsed state.
                    arrowGO.transform.localScale = new Vector3(1, -1, 1);
                }
            }
        }
    }
}
