// Stand-in for Photon.Realtime (Photon Realtime): client states, disconnect causes, lobbies, room options and the rooms of the local stand-in server.
namespace Photon.Realtime
{
    public enum ClientState
    {
        PeerCreated,
        ConnectingToMasterServer,
        ConnectedToMasterServer,
        JoiningLobby,
        JoinedLobby,
        Joining,
        ConnectedToGameServer,
        Joined,
        Leaving,
        Disconnecting,
        Disconnected
    }

    public enum DisconnectCause
    {
        DisconnectByClientLogic
    }

    public enum LobbyType
    {
        Default
    }

    public class TypedLobby
    {
        public string Name;
        public LobbyType Type;

        public TypedLobby(string aName, LobbyType aType)
        {
            Name = aName ?? "";
            Type = aType;
        }
    }

    public class RoomOptions
    {
        public bool IsVisible = true;
    }

    public class RoomInfo
    {
        protected string mName;
        protected int mPlayerCount;
        protected bool mIsVisible;

        public RoomInfo(string aName, int aPlayerCount, bool aIsVisible)
        {
            mName = aName;
            mPlayerCount = aPlayerCount;
            mIsVisible = aIsVisible;
        }

        public string Name
        {
            get { return mName; }
        }

        public int PlayerCount
        {
            get { return mPlayerCount; }
        }

        public bool IsVisible
        {
            get { return mIsVisible; }
        }
    }

    public class Room : RoomInfo
    {
        internal string mLobbyName;

        public Room(string aName, RoomOptions aOptions, string aLobbyName) : base(aName, 0, aOptions.IsVisible)
        {
            mLobbyName = aLobbyName;
        }

        /// <summary>
        /// Setting this only changes the field; in Photon the change is sent to the server and
        /// reaches other clients' room lists.
        /// </summary>
        public new bool IsVisible
        {
            get { return mIsVisible; }
            set { mIsVisible = value; }
        }

        internal void AddPlayers(int aCount)
        {
            mPlayerCount += aCount;
        }
    }
}
