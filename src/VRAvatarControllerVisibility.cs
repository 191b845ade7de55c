/*
 * Each frame, shows a controller model only while its matching tracked hand is missing or
 * inactive. Hand objects are looked up by name until found, and when first found their skinned
 * mesh is given the Hands_Skin material from Resources.
 */
using UnityEngine;

public class VRAvatarControllerVisibility : MonoBehaviour
{
	public GameObject leftHand;
	public GameObject rightHand;
	public GameObject leftController;
	public GameObject rightController;

	// Update is called once per frame
	void Update()
	{
		CheckLeftHand();
		CheckRightHand();
	}

	void CheckLeftHand()
	{
		// The Find by name runs every frame only until the hand appears, after which the cached
		// reference is used.
		if (leftHand == null)
		{
			leftHand = GameObject.Find("hand_left_renderPart_0");
			if (leftHand != null)
			{
				leftHand.GetComponent<SkinnedMeshRenderer>().material = Resources.Load("Hands_Skin") as Material;
			}
		}
		if (leftHand != null)
		{
			// An active hand hides the controller, and an inactive one shows it again.
			leftController.SetActive(leftHand.activeSelf ? false : true);
		}
		else
		{
			leftController.SetActive(true);
		}
	}

	void CheckRightHand()
	{
		if (rightHand == null)
		{
			rightHand = GameObject.Find("hand_right_renderPart_0");
			if (rightHand != null)
			{
				rightHand.GetComponent<SkinnedMeshRenderer>().material = Resources.Load("Hands_Skin") as Material;
			}
		}
		if (rightHand != null)
		{
			rightController.SetActive(rightHand.activeSelf ? false : true);
		}
		else if (!rightController.activeSelf)
		{
			rightController.SetActive(true);
		}
	}
}
