/*
 * Hooks up a Button, legacy Dropdown or TMP_Dropdown on the same object, chosen by menuType, to
 * show or hide menus. A button toggles its one menu, either directly or through a SubMenuManager
 * so the sibling menus close. A dropdown selects the parent's menu at the chosen option's index.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ToggleMenu : MonoBehaviour
{
    public enum Type
    {
        DROP_DOWN,
        BUTTON,
        TMP_DROP_DOWN
    };

    public Type menuType = Type.BUTTON;
    public SubMenuManager menuParent;
    public GameObject menu;

    private Button button;
    private Dropdown dropDown;
    private TMP_Dropdown tmpDropdown;

    /// <summary>
    /// Start reads menuType once, so changing the type later adds no listener.
    /// </summary>
    private void Start()
    {
        switch (menuType)
        {
            case Type.DROP_DOWN:
                dropDown = GetComponent<Dropdown>();
                dropDown.onValueChanged.AddListener((val) => { ToggleMenuStateByDropDown(val); });
                break;

            case Type.BUTTON:
                button = GetComponent<Button>();
                button.onClick.AddListener(ToggleMenuStateByButton);
                break;
            case Type.TMP_DROP_DOWN:
                tmpDropdown = GetComponent<TMP_Dropdown>();
                tmpDropdown.onValueChanged.AddListener((val) => { ToggleMenuStateByDropDown(val); });
                break;

            default:
                break;
        }
    }

    private void ToggleMenuStateByButton()
    {
        if (menuParent == null)
        {
            menu.SetActive(!menu.activeSelf);
            return;
        }
        // Through the parent, switching on closes every other menu in its list, and switching off
        // leaves all of them hidden.
        menuParent.ActivateSelectedMenu(menu, !menu.activeSelf);
    }

    private void ToggleMenuStateByDropDown(int val)
    {
        // The option index maps straight to the parent's menu index, so menuParent must be set for
        // both dropdown types.
        menuParent.ActivateSelectedMenu(val, true);
    }
}
