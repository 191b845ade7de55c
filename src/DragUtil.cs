/*
 * Turns mouse movement into discrete drag steps. Each IsDrag check compares the pointer against
 * the last recorded mousePos, and once the offset passes mouseDragBuffer pixels it records the new
 * position and returns true. The isDraggingLeftRight and isDraggingUpDown flags remember the
 * current axis, and switching to the other axis needs the extra
 * changeVertHorizontalDirectionBuffer. WasMouseMoved runs all four checks and consumes the shared
 * movement flag. The screen helpers scale values against fixed reference resolutions.
 */
using UnityEngine;

public class DragUtil : MonoBehaviour
{
    [HideInInspector]
    public float mouseDragBuffer = 10f;
    [HideInInspector]
    public float changeVertHorizontalDirectionBuffer;

    [HideInInspector]
    public bool isDraggingLeftRight;
    [HideInInspector]
    public bool isDraggingUpDown;
    [HideInInspector]
    public bool wasMouseMoved;

    [HideInInspector]
    public Vector3 mousePos = new Vector3(0, 0);

    /// <summary>
    /// Runs all four checks in order, so one call can move mousePos at most twice: one vertical
    /// step and one horizontal step. The flag is read and then reset, which also consumes movement
    /// found by earlier direct IsDrag calls. A second call in the same frame returns false unless
    /// the pointer passes a buffer again.
    /// </summary>
    public bool WasMouseMoved()
    {
        if (IsDragUp() == true ||
            IsDragDown() == true ||
            IsDragRight() == true ||
            IsDragLeft() == true)
        {
            wasMouseMoved = true;
        }

        bool copyWasMouseMove = wasMouseMoved;

        wasMouseMoved = false;

        return copyWasMouseMove;

    }

    /// <summary>
    /// Example with a buffer of 10 and a direction buffer of 5: from mousePos.y 100 during a
    /// sideways drag, the pointer must exceed y 115 to count; when idle or already dragging
    /// vertically, it only needs to exceed 110.
    /// </summary>
    public bool IsDragUp()
    {
        if (isDraggingLeftRight == true)
        {
            if (Input.mousePosition.y > mousePos.y + mouseDragBuffer + changeVertHorizontalDirectionBuffer)
            {
                mousePos = Input.mousePosition;
                isDraggingLeftRight = false;
                isDraggingUpDown = true;
                wasMouseMoved = true;
                return true;
            }
        }
        else if (Input.mousePosition.y > mousePos.y + mouseDragBuffer)
        {
            mousePos = Input.mousePosition;
            isDraggingLeftRight = false;
            isDraggingUpDown = true;
            wasMouseMoved = true;
            return true;
        }

        return false;
    }

    public bool IsDragDown()
    {
        if (isDraggingLeftRight == true)
        {
            if (Input.mousePosition.y < mousePos.y - mouseDragBuffer - changeVertHorizontalDirectionBuffer)
            {
                mousePos = Input.mousePosition;
                isDraggingLeftRight = false;
                isDraggingUpDown = true;
                wasMouseMoved = true;
                return true;
            }
        }
        else if (Input.mousePosition.y < mousePos.y - mouseDragBuffer)
        {
            mousePos = Input.mousePosition;
            isDraggingLeftRight = false;
            isDraggingUpDown = true;
            wasMouseMoved = true;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Mirrors the vertical checks on the x axis: leaving a vertical drag needs the extra direction
    /// buffer, and a success flips the axis flags to horizontal.
    /// </summary>
    public bool IsDragRight()
    {
        if (isDraggingUpDown == true)
        {
            if (Input.mousePosition.x > mousePos.x + mouseDragBuffer + changeVertHorizontalDirectionBuffer)
            {
                mousePos = Input.mousePosition;
                isDraggingLeftRight = true;
                isDraggingUpDown = false;
                wasMouseMoved = true;
                return true;
            }
        }
        else if (Input.mousePosition.x > mousePos.x + mouseDragBuffer)
        {
            mousePos = Input.mousePosition;
            isDraggingLeftRight = true;
            isDraggingUpDown = false;
            wasMouseMoved = true;
            return true;
        }

        return false;
    }

    public bool IsDragLeft()
    {
        if (isDraggingUpDown == true)
        {
            if (Input.mousePosition.x < mousePos.x - mouseDragBuffer - changeVertHorizontalDirectionBuffer)
            {
                mousePos = Input.mousePosition;
                isDraggingLeftRight = true;
                isDraggingUpDown = false;
                wasMouseMoved = true;
                return true;
            }
        }
        else if (Input.mousePosition.x < mousePos.x - mouseDragBuffer)
        {
            mousePos = Input.mousePosition;
            isDraggingLeftRight = true;
            isDraggingUpDown = false;
            wasMouseMoved = true;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Return a modifier for the width of a 1080p monitor
    /// </summary>
    public float ScreenWidthMultiplier()
    {
        return Screen.width / 1920f;
    }

    public float ScreenHeightMultiplier()
    {
        return Screen.height / 1080f;
    }

    /// <summary>
    /// Normalises pixel coordinates to the 0 to 1 range of the screen; for example, (960, 540) on a
    /// 1920 by 1080 screen gives (0.5, 0.5).
    /// </summary>
    public Vector2 GetTrueMousePosition(Vector2 coords)
    {
        float tX = coords.x / Screen.width;
        float tY = coords.y / Screen.height;
        Vector2 pos = new Vector2(tX, tY);
        return pos;
    }


}
