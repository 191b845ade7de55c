/*
 * Swallows the first selection-change notification by flipping a one-time flag.
 */
using UnityEngine;

public class SideViewChanger : MonoBehaviour
{
	private bool mIsFirstChange = true;

	public void OnSelectionChange(string selection)
	{
		if (mIsFirstChange)
		{
			mIsFirstChange = false;
			return;
		}

	}
}
