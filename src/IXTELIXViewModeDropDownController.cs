/*
 * Moves the camera to the view chosen in the dropdown by passing the selected option's text to
 * ViewManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXViewModeDropDownController : MonoBehaviour
{
	private Dropdown dropDown;

	private void Awake()
	{
		dropDown = GetComponent<Dropdown>();
		dropDown.onValueChanged.AddListener(val => OnDropdownSelect( val));
	}

	/// <summary>
	/// Ignores val and reads dropDown.value, which holds the same selected index.
	/// </summary>
	public void OnDropdownSelect(int val)
	{
		IXTELIXSingleton<ViewManager>.Instance.SetCameraAtViewPosition(dropDown.options[dropDown.value].text);
	}
}
