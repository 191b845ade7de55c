/*
 * Two-way doorway between enterRoom and exitRoom. While a local player exists, a FrontCollider
 * touching the zone untags it and allows forward walking; otherwise the zone shows a loading
 * notice. When the local player's center collider leaves, the zone is retagged HumanoidCollidable
 * and RoomLoader transitions to enterRoom, or to exitRoom if enterRoom is already current. A
 * BackCollider leaving also retags the zone.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoomZone : MonoBehaviour
{
    public RoomLoader.ROOMS enterRoom;
    public RoomLoader.ROOMS exitRoom;


    private void Start()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
       
        if(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer() != null && other.name == "FrontCollider")
        {
            gameObject.tag = "Untagged";
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.CanWalkForward = true;
        }
        else if (other.name == "FrontCollider")
        {
            
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "Area Loading\nPlease Wait...";
        }
    }

    /// <summary>
    /// Repeats the unlock on every physics step while the front collider stays inside and clears
    /// the notice, so a local player that appears after entry is still let through.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
       
        if (IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer() != null && other.name == "FrontCollider")
        {
            gameObject.tag = "Untagged";
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.CanWalkForward = true;
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "";
        }
    }
    
    private void OnTriggerExit(Collider other)
    {
       
        if(other.gameObject.name == "IXTELIXPlayerCenterCollider")
        {
           

            // Calls GetLocalPlayer twice; the first call guards the name lookup in the second.
            if(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer() != null && other.gameObject.transform.SearchUp(IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetLocalPlayer().name) != null)
            {
                gameObject.tag = "HumanoidCollidable";
                TransitionRoom();
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.EnableAllWakingDirections();
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "";
            }
        }

        // Runs whether or not the center-collider branch above matched, and tests collider names
        // only, with no local-player check.
        if (other.name == "FrontCollider")
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.fpcNotifications.text = "";        
        }
        else if(other.name == "BackCollider")
        {
           
            gameObject.tag = "HumanoidCollidable";
        }
    }

    void TransitionRoom()
    {
        // Toggles direction: with enterRoom A and exitRoom B, a crossing from any room other than
        // A loads A, and a crossing while in A loads B.
        if (IXTELIXSingleton<RoomLoader>.Instance.currentRoom != enterRoom)
        {
            // Translate uses the humanoid's own axes by default, so it moves 0.01 units along its
            // facing direction.
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid().transform.Translate(Vector3.forward * 0.01f);//tiny push forward on load
            IXTELIXSingleton<RoomLoader>.Instance.Transition(enterRoom);            
        }
        else
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid().transform.Translate(Vector3.forward * 0.01f);//tiny push forward on load
            IXTELIXSingleton<RoomLoader>.Instance.Transition(exitRoom);
        }     
    }

    /// <summary>
    /// When started as a coroutine, restores the HumanoidCollidable tag after half a second.
    /// </summary>
    IEnumerator TagSet()
    {
        
        yield return new WaitForSeconds(.5f);
        gameObject.tag = "HumanoidCollidable";
        
    }
}
