using TMPro;
using UnityEngine;


/// <summary>
/// Text whose appearance is driven by the font settings
/// </summary>
public class SettingsDrivenText: MonoBehaviour
{
	private TextMeshPro mText;
	
	void Start()
	{
		mText = GetComponent<TextMeshPro> ();
		FontsHandler.Instance.SetupTextField(mText);
	}

	public TextMeshPro Text 
	{ 
		get { return mText; } 
	}
}
