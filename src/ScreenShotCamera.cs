/*
 * Marks a camera for inclusion when ScreenShot renders its capture.
 */
using UnityEngine;

public class ScreenShotCamera : MonoBehaviour
{
	public bool useForScreenshot;
}
