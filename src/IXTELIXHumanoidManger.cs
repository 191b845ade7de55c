/*
 * Singleton that gathers inspector references to the local humanoid rig, its targets, the
 * first-person camera and the network player, so other scripts reach the local avatar through one
 * instance.
 */
using UnityEngine;
using Passer.Humanoid;
using Photon.Pun;
using TMPro;

public class IXTELIXHumanoidManger : IXTELIXSingleton<IXTELIXHumanoidManger>
{
    public HumanoidControl humanoidControl;
    public HumanoidBehaviours humanoidBehaviours;
    public HumanoidMovement humanoidMovement;
    public HumanoidGestures humanoidGestures;

    public Transform avatar;
    public Transform humanoidContainer;
    public Transform headTarget;
    public Transform leftHandTarget;
    public Transform rightHandTarget;
    public Transform hipTarget;
    public bool bManualRightHandControl = false;

    public PunPlayer punPlayer;
    public Transform firstPersonCamera;
    public TextMeshProUGUI fpcNotifications;

    public void ResetHumanoidParent()
    {
        humanoidControl.gameObject.transform.parent = humanoidContainer;
    }

    /// <summary>
    /// Returns the gameobject for the local player
    /// </summary>
    /// <returns></returns>
    public GameObject GetHumanoid()
    {
        return humanoidControl.gameObject;
    }

    public void EnableHandCollider(bool _enabled)
    {
        // Without an assigned punPlayer, the request is silently dropped.
        if(punPlayer != null)
        {
            punPlayer.EnableHandCollider(_enabled);
        }
    }

    public GameObject GetLocalPlayer()
    {
        // When punPlayer is unset, falls back to searching the scene by that exact object name,
        // which returns null if no active object matches.
        return punPlayer == null ? GameObject.Find("IXTELIXPlayer (Local)") : punPlayer.gameObject;
    }
}
