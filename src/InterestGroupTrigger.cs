/*
 * Switches voice interest groups as players' center colliders enter and leave this zone. For the
 * local player, it joins the zone's group in VoiceManager, records the player as occupant, updates
 * its PunPlayer and refreshes nearby mute icons, and logs a booth visit when the zone is a booth.
 * For a remote player, it updates that player's PunPlayer group and refreshes the local player's
 * icons. Leaving resets the group to 1.
 */
using UnityEngine;

public class InterestGroupTrigger : MonoBehaviour
{
    /// <summary>
    /// Set by Init together with isBooth, or in the inspector.
    /// </summary>
    public byte audioZoneID;
    /// <summary>
    /// Only the local player's object is ever stored here. Remote players are compared against it
    /// but never recorded, and it is cleared when the local player exits.
    /// </summary>
    GameObject occupant;
    public bool isBooth;

    public void Init(byte _audioZone, bool _isBooth)
    {
        audioZoneID = _audioZone;
        isBooth = _isBooth;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "IXTELIXPlayerCenterCollider")
        {
            // Searches upward for an object named like the local player; a miss sends the collider
            // to the remote-player check.
            Transform parent = Utilities.SearchUp(other.gameObject.transform, IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer().name);
            if (parent != null && parent.gameObject != occupant)
            {
                IXTELIXSingleton<VoiceManager>.Instance.JoinInterestGroup(audioZoneID , isBooth);
                occupant = parent.gameObject;
                ProximityInterestGroupTrigger proximityInterestGroupTrigger = parent.gameObject.GetComponent<ProximityInterestGroupTrigger>();
                proximityInterestGroupTrigger.punPlayer.UpdateInterestGroup(audioZoneID, isBooth);
                proximityInterestGroupTrigger.CheckInterestGroupChange();
                if (isBooth)
                {
                    // BoothVisit receives audioZoneID minus 100, so zone 105 reports booth 5.
                    WebCallsUtil.BoothVisit(IXTELIXSingleton<DoNotDestroyData>.Instance.GetCurrentUserInfo().UserID, (int)audioZoneID - 100);
                }                
            }
            else
            {
                // Remote players are matched by the fixed object name IXTELIXPlayer (Remote).
                parent = Utilities.SearchUp(other.gameObject.transform, "IXTELIXPlayer (Remote)");
                if (parent != null && parent.gameObject != occupant)
                {
                    parent.GetComponent<PunPlayer>().UpdateInterestGroup(audioZoneID, isBooth);
                    GameObject pl = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer();
                    if(pl != null)
                    {
                        pl.GetComponent<ProximityInterestGroupTrigger>().CheckInterestGroupChange();
                    }
                }
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "IXTELIXPlayerCenterCollider")
        {
            Transform parent = Utilities.SearchUp(other.gameObject.transform, IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer().name);
            if(parent != null)
            {
                // Group 1 with isBooth false is the group every exit falls back to, for local and
                // remote players alike.
                IXTELIXSingleton<VoiceManager>.Instance.JoinInterestGroup((byte)1 , false);
                occupant = null;
                ProximityInterestGroupTrigger proximityInterestGroupTrigger = parent.gameObject.GetComponent<ProximityInterestGroupTrigger>();
                proximityInterestGroupTrigger.punPlayer.UpdateInterestGroup((byte)1, false);
                proximityInterestGroupTrigger.CheckInterestGroupChange();
                // Returning here keeps a local exit from also being handled as a remote one.
                return;
            }

            parent = Utilities.SearchUp(other.gameObject.transform, "IXTELIXPlayer (Remote)");
            if (parent != null && parent.gameObject != occupant)
            {
                parent.GetComponent<PunPlayer>().UpdateInterestGroup((byte)1, false);
                GameObject pl = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer();
                if (pl != null)
                {
                    pl.GetComponent<ProximityInterestGroupTrigger>().CheckInterestGroupChange();
                }
            }
        }
    }
}
