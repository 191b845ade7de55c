// Stand-in for Joystick (Joystick Pack on-screen stick): the stick's input, which the host or a test sets and RestSticks centres.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    private Vector2 mInput;

    public float Horizontal
    {
        get { return mInput.x; }
    }

    public float Vertical
    {
        get { return mInput.y; }
    }

    public void SetInput(Vector2 aInput)
    {
        mInput = Vector2.ClampMagnitude(aInput, 1f);
    }

    public void RestSticks()
    {
        mInput = Vector2.zero;
    }
}
