/*
 * Photon callback component with no members of its own.
 */
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using Passer;
using UnityEngine;
using Random = UnityEngine.Random;

public class ServerInputController : MonoBehaviourPunCallbacks
{

}
