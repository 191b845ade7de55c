// Stand-in for Photon Voice 2 (Photon.Voice, Photon.Voice.Unity, Photon.Voice.PUN): recorder, voice connection and voice network keep their state; no audio is sent.
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Voice
{
    public class LoadBalancingTransport
    {
        public byte GlobalInterestGroup;
    }
}

namespace Photon.Voice.Unity
{
    public class VoiceDetector
    {
        public bool Detected { get; set; }
    }

    public class Recorder : MonoBehaviour
    {
        private VoiceDetector mVoiceDetector = new VoiceDetector();

        public byte InterestGroup { get; set; }

        public bool TransmitEnabled { get; set; }

        public VoiceDetector VoiceDetector
        {
            get { return mVoiceDetector; }
        }
    }

    public class VoiceConnection : MonoBehaviour
    {
        private Photon.Voice.LoadBalancingTransport mClient = new Photon.Voice.LoadBalancingTransport();

        public Photon.Voice.LoadBalancingTransport Client
        {
            get { return mClient; }
        }
    }
}

namespace Photon.Voice.PUN
{
    public class PhotonVoiceNetwork : Photon.Voice.Unity.VoiceConnection
    {
        private ClientState mClientState = ClientState.PeerCreated;

        public ClientState ClientState
        {
            get { return mClientState; }
        }

        /// <summary>
        /// The state jumps to Joined on a later frame, with no master-server stage and no audio
        /// connection, unlike Photon Voice, which first connects its own client through the master
        /// server.
        /// </summary>
        public bool ConnectAndJoinRoom()
        {
            if (mClientState != ClientState.PeerCreated && mClientState != ClientState.Disconnected)
            {
                return false;
            }
            mClientState = ClientState.Joining;
            PhotonNetwork.Later(() =>
            {
                if (mClientState == ClientState.Joining)
                {
                    mClientState = ClientState.Joined;
                }
            });
            return true;
        }

        public void Disconnect()
        {
            if (mClientState == ClientState.PeerCreated || mClientState == ClientState.Disconnected)
            {
                return;
            }
            mClientState = ClientState.Disconnecting;
            PhotonNetwork.Later(() =>
            {
                if (mClientState == ClientState.Disconnecting)
                {
                    mClientState = ClientState.Disconnected;
                }
            });
        }
    }
}
