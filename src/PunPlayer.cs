/*
 * Networked player avatar for Photon. The local instance follows the humanoid head target each
 * frame, joins a voice interest group, removes remote-only parts and registers itself with the
 * humanoid manager; remote instances lose their Rigidbody and become small triggers. Interest
 * group overrides arrive by RPC on every client, and the owner's announcer toggle tells the others
 * by RPC to play its audio in 2D or 3D. The object persists across scene loads.
 */
using Photon.Pun;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PunPlayer : MonoBehaviourPunCallbacks
{
    Dictionary<int, GameObject> playerListEntries;

    Transform headTarget;
    /// <summary>
    /// True until an AudioSource has been set to 2D or 3D once; remote copies retry Set3DAudio
    /// every frame until a source exists.
    /// </summary>
    bool bEditAudioSource = true;

    int actorNumber;

    public PointersController pointersController;
    public bool isInBooth = false;
    /// <summary>
    /// Voice interest group of this player; on remote copies a value of 0 switches on the global
    /// speaking indicator.
    /// </summary>
    public byte interestGroupID = 1;

    public GameObject globalSpeakingTextObj;

    public Transform centerCollider;
    public Transform handCollider;
    public GameObject remoteFaceCamera;
    public GameObject globalSpeakingIndicator;

    public bool isPositionLoaded;

    public void Awake()
    {
        playerListEntries = new Dictionary<int, GameObject>();

        if (photonView.IsMine)
        {
            headTarget = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.headTarget;
            gameObject.name = "IXTELIXPlayer (Local)";

            // set interest group
            gameObject.AddComponent<ProximityInterestGroupTrigger>();

            if (IXTELIXSingleton<RoomLoader>.Instance.currentRoom == RoomLoader.ROOMS.MEETING_ROOM)
            {
                // In the meeting room the group comes from the view ID with its last three digits
                // removed: view 2001 becomes "2", so group 2. byte.Parse needs at least four
                // digits and a leading part from 0 to 255.
                string ID = photonView.ViewID.ToString();
                ID = ID.Remove(ID.Length - 3, 3);
                IXTELIXSingleton<VoiceManager>.Instance.JoinInterestGroup(byte.Parse(ID), isInBooth);
            }
            else
            {
                IXTELIXSingleton<VoiceManager>.Instance.JoinInterestGroup(1, isInBooth);
            }

            // destory unnecessary components and objects
            Destroy(gameObject.GetComponent<PointersController>());
            pointersController = null;

            centerCollider.gameObject.tag = "Untagged";
            gameObject.tag = "Untagged";

            Utilities.DestroyObject(remoteFaceCamera);

            // Set player to game manager
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.punPlayer = this;
        }
        else
        {
            gameObject.name = "IXTELIXPlayer (Remote)";
            Destroy(gameObject.GetComponent<Rigidbody>());
            gameObject.GetComponent<SphereCollider>().isTrigger = true;
            gameObject.GetComponent<SphereCollider>().radius = 0.05f;

            interestGroupID = 1;
        }
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (photonView.IsMine)
        {
            // Copies the VoiceManager's group whenever it differs, keeping the current booth flag.
            if (interestGroupID != IXTELIXSingleton<VoiceManager>.Instance.interestGroupID)
                UpdateInterestGroup(IXTELIXSingleton<VoiceManager>.Instance.interestGroupID, isInBooth);

            // The head target may still be unset at Awake, so it is fetched again until present;
            // only then is the player moved and isPositionLoaded set.
            if (headTarget == null)
            {
                headTarget = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.headTarget;
            }
            else
            {
                transform.position = headTarget.position;
                transform.rotation = headTarget.rotation;
                isPositionLoaded = true;
            }

            // With T and the executive key held, a true result from AnnouncerVoice(true) makes
            // others hear this player in 2D. Otherwise, a true result from AnnouncerVoice(false)
            // restores 3D for them.
            if (Input.GetKeyDown(KeyCode.T) && IXTELIXSingleton<DoNotDestroyData>.Instance.IsExecutiveKeyDown())
            {
                if (IXTELIXSingleton<VoiceManager>.Instance.AnnouncerVoice(true))
                {
                    photonView.RPC("RpcUpdateAudioSource", RpcTarget.Others, false);
                    globalSpeakingTextObj.SetActive(true);
                }
                else if (IXTELIXSingleton<VoiceManager>.Instance.AnnouncerVoice(false))
                {
                    photonView.RPC("RpcUpdateAudioSource", RpcTarget.Others, true);
                    globalSpeakingTextObj.SetActive(false);
                }
            }
        }
        else
        {
            if (bEditAudioSource)
                Set3DAudio();
        }
    }

    public void UpdateInterestGroup(byte _interestGroup, bool _isInBooth)
    {
        interestGroupID = _interestGroup;
        isInBooth = _isInBooth;
    }

    public void OverrideInterestGroup(byte _interestGroup)
    {
        // Sent to every client including this one, so every copy of this player receives the new
        // group through RpcOverrideInterestGroup.
        photonView.RPC("RpcOverrideInterestGroup", RpcTarget.All, _interestGroup);
    }

    [PunRPC]
    public void RpcOverrideInterestGroup(byte _interestGroup)
    {
        interestGroupID = _interestGroup;

        if (photonView.IsMine)
        {
            if (IXTELIXSingleton<VoiceManager>.Instance.AnnouncerVoice(true))
            {
                photonView.RPC("RpcUpdateAudioSource", RpcTarget.Others, false);
                globalSpeakingTextObj.SetActive(true);
            }
            else if (IXTELIXSingleton<VoiceManager>.Instance.AnnouncerVoice(false))
            {
                photonView.RPC("RpcUpdateAudioSource", RpcTarget.Others, true);
                globalSpeakingTextObj.SetActive(false);
            }
        }
        else
        {
            if (globalSpeakingIndicator != null)
                globalSpeakingIndicator.SetActive(interestGroupID == 0);
        }

        Debug.Log("Override Player Interest Goup: " + _interestGroup);
    }

    [PunRPC]
    public void RpcUpdateAudioSource(bool _is3D)
    {
        if (_is3D)
            Set3DAudio();
        else
            Set2DAudio();

        Debug.Log("Updated Audio Source: " + _is3D);
    }

    /// <summary>
    /// Full 3D playback that falls off linearly to silence at 3 units; clearing bEditAudioSource
    /// stops the per-frame retry.
    /// </summary>
    void Set3DAudio()
    {
        AudioSource _audioSource = GetComponent<AudioSource>();

        if (_audioSource != null)
        {
            _audioSource.spatialBlend = 1f;
            _audioSource.rolloffMode = AudioRolloffMode.Linear;
            _audioSource.minDistance = 0f;
            _audioSource.maxDistance = 3f;
            bEditAudioSource = false;
        }
    }

    /// <summary>
    /// Sets spatialBlend to 0 for flat playback, keeping the same distances as 3D mode, and also
    /// ends the retry.
    /// </summary>
    void Set2DAudio()
    {
        AudioSource _audioSource = GetComponent<AudioSource>();

        if (_audioSource != null)
        {
            _audioSource.spatialBlend = 0f;
            _audioSource.minDistance = 0f;
            _audioSource.maxDistance = 3f;
            bEditAudioSource = false;
        }
    }

    /// <summary>
    /// When enabled, moves the hand collider to the right hand target; when disabled, parks it 0.5
    /// below its parent instead of turning it off.
    /// </summary>
    public void EnableHandCollider(bool _enabled)
    {
        if (_enabled)
        {
            handCollider.transform.position = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.rightHandTarget.position;
        }
        else
        {
            handCollider.transform.localPosition = new Vector3(0f, -0.5f, 0f);
        }
    }
}
