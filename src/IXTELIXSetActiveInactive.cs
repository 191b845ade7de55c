/*
 * Bundles UI switch actions: setting or flipping the active state of one object and a list,
 * swapping a label between two texts, and flipping button interactability. Each public method
 * works only on its own fields, so one component can serve several of these roles.
 */
using System.Collections.Generic;
using CreativeSpore.SuperTilemapEditor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXSetActiveInactive : MonoBehaviour
{
    [Header("Set Active/Inactive")]
    public List<GameObject> objectsToToggle = new List<GameObject>();
    public GameObject objToToggle;

    [Header("Button Version")]
    public List<Button> buttons = new List<Button>();
    public List<CHWorldLookAtButton> chWorldLookAtButton = new List<CHWorldLookAtButton>();

    [Header("Text Version")]
    public TextMeshProUGUI textObj;
    public string activeText;
    public string inActiveText;

    public void SetActive(bool value)
    {
        if (objToToggle != null)
        {
            objToToggle.SetActive(value);
        }

        for (int i = 0; i < objectsToToggle.Count; i++)
        {
            objectsToToggle[i].SetActive(value);
        }
    }

    /// <summary>
    /// Each object flips from its own activeSelf, so a list with mixed states stays mixed, just
    /// inverted.
    /// </summary>
    public void ToggleActive()
    {
        if (objToToggle != null)
        {
            objToToggle.SetActive(!objToToggle.activeSelf);
        }

        for (int i = 0; i < objectsToToggle.Count; i++)
        {
            objectsToToggle[i].SetActive(!objectsToToggle[i].activeSelf);
        }
    }

    /// <summary>
    /// Any text other than activeText becomes activeText, so the label settles into alternating
    /// after the first call.
    /// </summary>
    public void ToggleActiveText()
    {
        if (textObj.text == activeText)
        {
            textObj.text = inActiveText;
        }
        else
        {
            textObj.text = activeText;
        }
    }

    /// <summary>
    /// Buttons flip one by one from their own state; the CHWorldLookAtButton entries are toggled
    /// through their own ToggleActive.
    /// </summary>
    public void ToggleButtonInteractableState()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].interactable = !buttons[i].interactable;
        }
        
        for (int i = 0; i < chWorldLookAtButton.Count; i++)
        {
            chWorldLookAtButton[i].ToggleActive();
        }
    }
}
