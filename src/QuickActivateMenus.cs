/*
 * Singleton that shows one submenu at a time inside the main menu and keeps a dropdown's selection
 * matched to it. The submenus list is indexed in enum order. Opening or closing the main menu
 * first resets it to EDIT_GRID. SetupVRMenus hides the main menu, the control panel, its button
 * and the mouse panel.
 */
using Photon.Pun;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class QuickActivateMenus : IXTELIXSingleton<QuickActivateMenus>
{
    public enum Menus
    {
        CLEARANCES,
        SEARCH_SETUP,
        EDIT_JOBSITE,
        CUSTOM_DIMENSIONS,
        EDIT_GRID,
        /// <summary>
        /// MAX is the number of real menus, not a menu; submenus needs at least that many entries,
        /// ordered like the enum.
        /// </summary>
        MAX
    }

    public GameObject mainMenu;
    public GameObject toggleMainMenu;
    public TMP_Dropdown dropdownMenu;

    public List<GameObject> submenus;
    public GameObject controlPanel;
    public GameObject controlPanelButton;
    public GameObject mousePanel;

    public bool bLoadingSite = true;

    public void ToggleMainMenu(bool bEnabled)
    {
        // ActivateMenu also turns mainMenu on, so the visibility set below is the one that lasts.
        ActivateMenu(Menus.EDIT_GRID);
        toggleMainMenu.SetActive(bEnabled);
        mainMenu.SetActive(bEnabled);
    }

    public void CloseMainMenu()
    {
        ActivateMenu(Menus.EDIT_GRID);
        mainMenu.SetActive(false);
    }

    public void ActivateMenu(Menus menu)
    {
        mainMenu.SetActive(true);
        // Example: EDIT_JOBSITE (2) turns on submenus[2], sets the dropdown to 2 and turns off
        // entries 0, 1, 3 and 4.
        for (int i = 0; i < (int)Menus.MAX; i++)
        {
            if (menu == (Menus)i)
            {
                submenus[i].SetActive(true);
                dropdownMenu.value = i;
                continue;
            }
            submenus[i].SetActive(false);
        }
    }

    public void ActivateEditJobsiteMenu()
    {
        ActivateMenu(Menus.EDIT_JOBSITE);
    }

    public void CloseControlPanel()
    {
        controlPanel.SetActive(false);
    }

    public void SetupVRMenus()
    {
        ToggleMainMenu(false);
        controlPanel.SetActive(false);
        controlPanelButton.SetActive(false);
        mousePanel.SetActive(false);
    }
}
