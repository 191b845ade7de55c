/*
 * Switches a tooltip between its single primary button and an expanded command list;
 * ToggleCommandList always shows exactly one of the two.
 */
using UnityEngine;

public class vrButtonToolTip : MonoBehaviour
{
    public GameObject primaryButton;
    public GameObject commandListContainer;

    public void SetPrimaryButtonActive(bool bActive)
    {
        primaryButton.SetActive(bActive);
    }

    public void ToggleCommandList(bool bActive)
    {
        primaryButton.SetActive(!bActive);
        commandListContainer.SetActive(bActive);
    }

}
