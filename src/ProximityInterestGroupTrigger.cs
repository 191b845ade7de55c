/*
 * Sits beside a PunPlayer and tracks other PunPlayers whose objects enter its trigger. It shows a
 * tracked player's mute icon when that player is in a different interest group, and hides it when
 * the groups match. CheckInterestGroupChange applies the same rule to every tracked player after a
 * group change; InterestGroupTrigger calls it whenever the local player's or a remote player's
 * group is updated.
 */
using Photon.Pun;
using System.Collections.Generic;
using UnityEngine;

public class ProximityInterestGroupTrigger : MonoBehaviour
{
    public List<PunPlayer> humanoidsNearby = new List<PunPlayer>();
    public PunPlayer punPlayer;

    void Awake()
    {
        punPlayer = gameObject.GetComponent<PunPlayer>();
    }
    void OnTriggerEnter(Collider other)
    {        
        PunPlayer otherPunPlayer = other.gameObject.GetComponent<PunPlayer>();
        if (otherPunPlayer != null)
        {
            // Find returns null for an untracked player, and the Unity object bool conversion
            // treats null as false. A repeat enter therefore adds no duplicate and leaves the icon
            // alone.
            if(humanoidsNearby.Find(x => x == otherPunPlayer))
            {
                return;
            }

            if (punPlayer.interestGroupID == otherPunPlayer.interestGroupID)
            {
                otherPunPlayer.pointersController.SetMuteIconActive(false);
            }
            else
            {
                // isInBooth is passed only when the icon is shown.
                otherPunPlayer.pointersController.SetMuteIconActive(true, otherPunPlayer.isInBooth);
            }
            
            humanoidsNearby.Add(otherPunPlayer);
        }        
    }
    void OnTriggerExit(Collider other)
    {
        PunPlayer otherPunPlayer = other.gameObject.GetComponent<PunPlayer>();
        if (otherPunPlayer != null)
        {
            humanoidsNearby.Remove(otherPunPlayer);
            // Leaving shows the mute icon regardless of the two players' groups.
            otherPunPlayer.pointersController.SetMuteIconActive(true, otherPunPlayer.isInBooth);          
        }
    }

    public void CheckInterestGroupChange()
    {
        for (int i = 0; i < humanoidsNearby.Count; i++)
        {
            if (punPlayer.interestGroupID != humanoidsNearby[i].interestGroupID)
            {
                humanoidsNearby[i].pointersController.SetMuteIconActive(true, humanoidsNearby[i].isInBooth);
            }
            else
            {
                humanoidsNearby[i].pointersController.SetMuteIconActive(false);
            }
        }
    }

}
