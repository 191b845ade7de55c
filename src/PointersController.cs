using UnityEngine;

/// <summary>
/// Pointers over a remote avatar: shows its mute icon, or the booth one when the avatar is muted by being in a booth.
/// </summary>
public class PointersController : MonoBehaviour
{
    public GameObject muteIcon;
    public GameObject boothMuteIcon;

    public void SetMuteIconActive(bool show, bool isInBooth = false)
    {
        muteIcon.SetActive(show && !isInBooth);
        boothMuteIcon.SetActive(show && isInBooth);
    }
}
