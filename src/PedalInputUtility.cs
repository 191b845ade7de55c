/*
 * Maps the two foot pedals to Unity input axes, Horizontal for the left pedal and Vertical for the
 * right, so each answer reflects only the current frame's axis value and keeps no state between
 * calls.
 */
using UnityEngine;

public static class PedalInputUtility
{
	public static bool LeftPedalPressDown()
	{
		string[] controllers = Input.GetJoystickNames();

		if (Input.GetAxis("Horizontal") < 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	public static bool LeftPedalHeldDown()
	{

		if (Input.GetAxis("Horizontal") < 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	public static bool LeftPedalPressUp()
	{
		// Release needs the axis at exactly zero, so a reading of 0.02 counts as neither pressed
		// (it is not below zero) nor released.
		if (Input.GetAxis("Horizontal") == 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	public static float LeftPedalValue()
	{
		return Input.GetAxis("Horizontal");
	}

	public static bool RightPedalPressDown()
	{
		string[] controllers = Input.GetJoystickNames();

		if (Input.GetAxis("Vertical") < 0)
		{
			
			return true;
		}
		else
		{
			
			return false;
		}
	}
	public static bool RightPedalHeldDown()
	{
		if (Input.GetAxis("Vertical") < 0)
			
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	public static bool RightPedalPressUp()
	{
		if (Input.GetAxis("Vertical") == 0)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	public static float RightPedalValue()
	{
		return Input.GetAxis("Vertical");
	}
}
