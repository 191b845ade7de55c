/*
 * Flips the camera's locked flag and shows the matching sprite on this object's Image;
 * OnButtonDown is private and not registered here, but SendMessage can reach it by name.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class IXTELIXLockCamera : MonoBehaviour
{
    public Sprite locked;
    public Sprite unlocked;

    public TdlpCamera mCamera;
        
    Image buttonImage;
    void Awake()
    {
        buttonImage = GetComponent<Image>();
    }

    void OnButtonDown()
    {
        mCamera.locked = !mCamera.locked;

        if (mCamera.locked)
        {
            buttonImage.sprite = locked;
        }
        else
        {
            buttonImage.sprite = unlocked;
        }
    }
}
