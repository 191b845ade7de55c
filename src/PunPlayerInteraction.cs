/*
 * Lets an executive click a player to pull them into interest group 0, and click again to send
 * them back to the group remembered before. The capsule collider that receives clicks is switched
 * on one second after Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PunPlayerInteraction : MonoBehaviour
{
    public PunPlayer punPlayer;
    byte prevInterestGroupID;

    void Awake()
    {
        StartCoroutine(ActivateCollider());
    }

    IEnumerator ActivateCollider()
    {
        yield return new WaitForSeconds(1f);
        GetComponent<CapsuleCollider>().enabled = true;
    }

    private void OnMouseDown()
    {
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.IsExecutiveKeyDown2())
        {
            if (punPlayer.interestGroupID != 0)
            {
                prevInterestGroupID = punPlayer.interestGroupID;
                punPlayer.OverrideInterestGroup(0);
            }
            else
            {
                punPlayer.OverrideInterestGroup(prevInterestGroupID);
            }
        }
    }
}
