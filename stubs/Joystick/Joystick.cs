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

    public void RestSticks()
    {
        mInput = Vector2.zero;
    }
}
