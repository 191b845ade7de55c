/*
 * Flips the button's own image on each click while isButtonActivated is true: defaultSprite
 * becomes toggleSprite, and any other sprite, toggleSprite included, becomes defaultSprite.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXButtonSwapButtomImage : MonoBehaviour
{
    Image image;
    public Sprite defaultSprite;
    public Sprite toggleSprite;
    public bool isButtonActivated = true;
    Button button;

    private void Awake()
    {
        button = GetComponent<Button>();
        image = GetComponent<Image>();
        button.onClick.AddListener(OnButtonPress);
    }

    void OnButtonPress()
    {
        if (isButtonActivated)
        {
            image.sprite = image.sprite != defaultSprite ? defaultSprite : toggleSprite;
        }
    }
}
