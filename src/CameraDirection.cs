/*
 * Classifies the attached transform's local rotation into coarse facing directions: the yaw
 * becomes front, back, left, right or neutral, and the pitch becomes top-down, bottom-up or
 * neutral. Yaw is first passed through GetTrueAngle so that the range checks in GetFacing work on
 * non-negative degrees.
 */
using UnityEngine;

public class CameraDirection : IXTELIXSingleton<CameraDirection> {

    public enum Direction
    {
        FACE_FRONT,
        FACE_BACK,
        FACE_LEFT,
        FACE_RIGHT,
        FACE_BOTTOM_UP,
        FACE_TOP_DOWN,
        FACE_NUETRAL
    }


    public float GetCameraY()
    {
        return GetTrueAngle(transform.localEulerAngles.y);
    }

    /// <summary>
    /// Negative angles strictly between -180 and 0 get 360 added (for example, -90 becomes 180 +
    /// (180 - 90) = 270). Any other value is returned unchanged.
    /// </summary>
    public float GetTrueAngle(float angle)
    {
        if(angle < 0 && angle > -180) // adjusting
        {
            angle = 180 + (180 - Mathf.Abs(angle));
        }

        return angle;
    }

    // Camera y axis to direction.
    public Direction GetFacing()
    {
        float angle = transform.localEulerAngles.y;
        angle = GetTrueAngle(angle);

        // Straight front
        if (angle > 55 && angle < 135)
        {
            return Direction.FACE_FRONT;
        }
        else if (angle > 235 && angle < 300) // straight back
        {
            return Direction.FACE_BACK;
        }
        else if(angle >= 155 && angle <= 200) // left
        {
            // Yaw in the gaps 35-55, 135-155, 200-235 and 300-340 matches no branch and falls
            // through to neutral.
            return Direction.FACE_LEFT;
        }
        else if(angle >= 340 || angle <= 35) // right
        {
            return Direction.FACE_RIGHT;
        }

        return Direction.FACE_NUETRAL;
    }

    public Direction GetUpDownFacing()
    {
        // DeltaAngle maps the stored 0-360 pitch into the -180 to 180 range, so 350 becomes -10.
        // That gives bottom-up, because any pitch from just above -45 up to 80 lands there.
        float cameraX = Mathf.DeltaAngle(0f, transform.localEulerAngles.x);

        if(cameraX > 80 )
        {
            return Direction.FACE_TOP_DOWN;
        } else if(cameraX > -45 )
        {
            return Direction.FACE_BOTTOM_UP;
        }

        return Direction.FACE_NUETRAL;
    }
}
