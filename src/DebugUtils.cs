/*
 * Marks a world point with three magenta lines, one per axis, each 4 units long and shown for 10
 * seconds.
 */
using UnityEngine;

public class DebugUtils {

    public static void DrawXAt(Vector3 aPosition)
    {
        Debug.DrawLine(aPosition - Vector3.up * 2f, aPosition + Vector3.up * 2f, Color.magenta, 10);
        Debug.DrawLine(aPosition - Vector3.forward * 2f, aPosition + Vector3.forward * 2f, Color.magenta, 10);
        Debug.DrawLine(aPosition - Vector3.right * 2f, aPosition + Vector3.right * 2f, Color.magenta, 10);
    }
}
