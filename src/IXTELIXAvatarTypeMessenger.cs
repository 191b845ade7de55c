/*
 * Lets a button choose an avatar look: a click copies the button's own sprite onto a preview
 * image, loads a Resources texture with the sprite's name onto the mesh, and sends the sprite name
 * or its number to a target. On Awake a value saved under storedPrefKey restores both the preview
 * sprite (from Imgs/) and the mesh texture.
 */
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXAvatarTypeMessenger : MonoBehaviour
{
    public string storedPrefKey = "";

    public GameObject target;
    public string targetName;
    public string functionName;

    private Button button;

    [Header("Change stuff on Click")]
    public Image image;
    public SkinnedMeshRenderer meshRenderer;

    [Header("Send a parameter")]
    public bool bSendInt;

    private void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnButtonPress);
        // Restoring needs both a key and a preview image; an empty stored string leaves the
        // preview and mesh unchanged.
        if (!string.IsNullOrEmpty(storedPrefKey) && image != null)
        {
            if (!string.IsNullOrEmpty(PlayerPrefs.GetString(storedPrefKey)))
            {
                var sprite = PlayerPrefs.GetString(storedPrefKey);

                image.sprite = Resources.Load<Sprite>("Imgs/" + PlayerPrefs.GetString(storedPrefKey));
                meshRenderer.material.mainTexture = Resources.Load(PlayerPrefs.GetString(storedPrefKey)) as Texture;
            }
        }
    }

    private void OnButtonPress()
    {
        // The target is looked up by name only while unassigned, and the found object is kept for
        // later clicks.
        if (target == null)
        {
            target = GameObject.Find(targetName);
        }

        SendMessage();
    }

    void SendMessage()
    {
        if (bSendInt)
        {
            if (image != null)
            {
                image.sprite = this.transform.gameObject.GetComponent<Image>().sprite;
            }

            string sprite = this.transform.gameObject.GetComponent<Image>().sprite.name;

            meshRenderer.material.mainTexture = Resources.Load(sprite) as Texture;


            // The sprite name must be an integer string, e.g. a sprite named 12 sends 12; any
            // other name makes int.Parse throw before the message goes out.
            target.SendMessage(functionName, int.Parse(sprite), SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            if (image != null)
            {
                image.sprite = this.transform.gameObject.GetComponent<Image>().sprite;
            }
            string sprite = this.transform.gameObject.GetComponent<Image>().sprite.name;

            meshRenderer.material.mainTexture = Resources.Load(sprite) as Texture;

            target.SendMessage(functionName, sprite, SendMessageOptions.DontRequireReceiver);
        }
    }
}
