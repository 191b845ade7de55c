/*
 * Keeps at most one menu in a list visible. The chosen menu, picked by object or by index, is set
 * to the given state and remembered in activeMenuIndex, while every other menu is turned off.
 */
using System.Collections.Generic;
using UnityEngine;

public class SubMenuManager : MonoBehaviour
{
    public int activeMenuIndex;
    public List<GameObject> menus;

    /// <summary>
    /// Passing false hides every menu but still records the matched index.
    /// </summary>
    public void ActivateSelectedMenu(GameObject menu, bool isActive)
    {
        for (int i = 0; i < menus.Count; i++)
        {
            if (menus[i] == menu)
            {
                menus[i].SetActive(isActive);
                activeMenuIndex = i;
            }
            else
            {
                menus[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// An index outside the list turns every menu off and leaves activeMenuIndex unchanged.
    /// </summary>
    public void ActivateSelectedMenu(int menu, bool isActive)
    {
        for (int i = 0; i < menus.Count; i++)
        {
            if (i == menu)
            {
                menus[i].SetActive(isActive);
                activeMenuIndex = i;
            }
            else
            {
                menus[i].SetActive(false);
            }
        }
    }
}
