/*
 * Shows or hides the single menus container, and keeps one field operator menu visible by tracking
 * its index.
 */
using Photon.Pun;
using System.Collections.Generic;
using UnityEngine;

public class CHMenuManager : MonoBehaviour 
{
    public GameObject menusContainer;

    [Header("Field Operator")]
    public List<GameObject> fieldOperatorMenuTabs;

    public List<GameObject> fieldOperatorMenus;

    public int activeFieldOperatorMenuIndex;

    private void SetActiveMenu(int index)
    {
        // The old menu is hidden before the new one is shown, so passing the current index leaves
        // that menu shown.
        fieldOperatorMenus[activeFieldOperatorMenuIndex].SetActive(false);
        activeFieldOperatorMenuIndex = index;
        fieldOperatorMenus[activeFieldOperatorMenuIndex].SetActive(true);
    }

    public void SetMenusActive()
    {
        menusContainer.SetActive(!menusContainer.activeSelf);
    }

    public void ToggleMenusOff()
    {
        menusContainer.SetActive(false);
    }
}
