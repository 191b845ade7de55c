/*
 * Builds the meeting room by instantiating the "Meeting_Room" prefab under "Jobsite" at zero local
 * position and rotation. It then configures the direct children in a fixed order: seats, podium,
 * sponsor boards, platform and walls. Chairs are also registered with the scene's
 * MeetingRoomLoader. Last, it picks either a video player or a live-stream player from the
 * meeting-room video URL held by RoomLoader. Undo destroys the instantiated room.
 */
using UnityEngine;

public class AddMeetingRoomCommand : AbstractCommand
{
    AddMeetingRoomParameter mSettings;
    /// <summary>
    /// Root of the room created by the last Execute; Undo destroys it and clears the field.
    /// </summary>
    GameObject mAddedObject;

    public AddMeetingRoomCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as AddMeetingRoomParameter;
    }

    public override void Execute()
    {
        base.Execute();
        LoadLocalMeetingRoom();
    }

    private void LoadLocalMeetingRoom()
    {
        GameObject meetingRoom = Instantiate(Resources.Load("Meeting_Room")) as GameObject;
        mAddedObject = meetingRoom;
        meetingRoom.transform.parent = GameObject.Find("Jobsite").transform;
        // Zeroing the local pose puts the room exactly at the Jobsite origin, whatever transform
        // the prefab was saved with.
        meetingRoom.transform.localPosition = Vector3.zero;
        meetingRoom.transform.localEulerAngles = Vector3.zero;
        IXTELIXSingleton<RoomLoader>.Instance.CreateDoorAssignments(meetingRoom.transform);
        BuildChairs(meetingRoom.transform);
        BuildPodium(meetingRoom.transform);
        BuildSponsorBoard(meetingRoom.transform);
        SetupPlatform(meetingRoom.transform);
        BuildWalls(meetingRoom.transform);
        // A URL containing this substring is treated as a live stream: the VideoPlayer object is
        // disabled and the first child of "LiveStreamPlayerContainer" is enabled. Otherwise the
        // URL goes to the VideoPlayer and the container is disabled. GameObject.Find sees only
        // active objects, so both objects must be active here; the stream child is reached through
        // GetChild because it may be inactive.
        if (IXTELIXSingleton<RoomLoader>.Instance.meetingRoomVideoURL.Contains("edgecast"))
        {
            GameObject.Find("MeetingVideoPlayer").SetActive(false);
            GameObject.Find("LiveStreamPlayerContainer").transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            GameObject.Find("MeetingVideoPlayer").GetComponent<UnityEngine.Video.VideoPlayer>().url = IXTELIXSingleton<RoomLoader>.Instance.meetingRoomVideoURL;
            GameObject.Find("LiveStreamPlayerContainer").SetActive(false);
        }

    }

    private void BuildChairs(Transform parent)
    {
        // An active MeetingRoomLoader must exist, because chairs are added to its list below.
        MeetingRoomLoader meetingRoomLoader = FindObjectOfType<MeetingRoomLoader>();
        foreach (Transform child in parent)
        {
            if(child.gameObject.name.Contains("Chair"))
            {
                GameObject teleportChairPrefab = Instantiate(Resources.Load("TeleportToSeat") as GameObject);
                Transform chair = child.GetChild(0);
                Utilities.SetAtOriginOfParent(teleportChairPrefab.transform, chair);
                BoxCollider col = chair.gameObject.AddComponent<BoxCollider>();
                col.isTrigger = true;
                // The trigger is a fixed half-unit cube in the chair's local space instead of
                // being fitted to the mesh.
                col.size = new Vector3(.5f, .5f, .5f);
				IXTELIXSitInChair sitInChairComponent = chair.gameObject.AddComponent<IXTELIXSitInChair>();

                // Chairs whose name contains "Meeting_Chair501" still get a sit component but are
                // kept out of meetingRoomLoader.chairs; e.g. "Meeting_Chair502" is added, while
                // "Meeting_Chair501" and "Meeting_Chair5010" are not.
                if (!child.gameObject.name.Contains("Meeting_Chair501") &&
                    !child.gameObject.name.Contains("Meeting_Chair501") &&
					!child.gameObject.name.Contains("Meeting_Chair501") &&
					!child.gameObject.name.Contains("Meeting_Chair501")
				)
                {
					meetingRoomLoader.chairs.Add(sitInChairComponent);
				}
            }
        }

		// The humanoid manager singleton must already exist, since its humanoidBehaviours are read
		// here.
		HumanoidBehaviours my = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidBehaviours;
		bool isMeetingHost = my.isMeetingHost;

	}

    private void BuildPodium(Transform parent)
    {
        MeetingRoomLoader meetingRoomLoader = FindObjectOfType<MeetingRoomLoader>();
        foreach (Transform child in parent)
        {
            if (child.gameObject.name.Contains("Podium"))
            {
                GameObject teleportToPodiumPrefab = Instantiate(Resources.Load("TeleportToPodium") as GameObject);
                Transform podium = child.GetChild(0);
                Utilities.SetAtOriginOfParent(teleportToPodiumPrefab.transform, podium);
                BoxCollider col = podium.gameObject.AddComponent<BoxCollider>();
                col.isTrigger = true;
                // Shifting the trigger 0.6 units down in local space places it below the podium's
                // origin.
                col.center = new Vector3(0, -.6f, 0);
                podium.gameObject.AddComponent<IXTELIXStandAtPodium>().Init(RoomLoader.ROOMS.MEETING_ROOM);
            }
        }
    }

    private void BuildSponsorBoard(Transform parent)
    {
        MeetingRoomLoader meetingRoomLoader = FindObjectOfType<MeetingRoomLoader>();
        foreach (Transform child in parent)
        {
            // Each board is matched by a substring of its name; L3 and R3 get empty paths, so
            // their texture is cleared in every session type.
            if (child.gameObject.name.Contains("Sponsor_ImageL1"))
            {
                SetSessionTexture(child.gameObject, "Sponsors/Gold/lift_systems_inc", "Sponsors/Education_Session/doral");
            }
            if (child.gameObject.name.Contains("Sponsor_ImageL2"))
            {
                SetSessionTexture(child.gameObject, "Sponsors/Gold/nelson_manufacturing", "Sponsors/Education_Session/emery_karrigan");
            }
            if (child.gameObject.name.Contains("Sponsor_ImageL3"))
            {
                SetSessionTexture(child.gameObject, "", "");
            }
            if (child.gameObject.name.Contains("Sponsor_ImageR1"))
            {
                SetSessionTexture(child.gameObject, "Sponsors/Gold/rigging_gear_sales", "Sponsors/Education_Session/enerpac");
            }
            if (child.gameObject.name.Contains("Sponsor_ImageR2"))
            {
                SetSessionTexture(child.gameObject, "Sponsors/Gold/riggers_manufacturing", "Sponsors/Education_Session/matcom");
            }
            if (child.gameObject.name.Contains("Sponsor_ImageR3"))
            {
                SetSessionTexture(child.gameObject, "", "");
            }
            
        }
    }

    private void SetSessionTexture(GameObject obj, string texture1, string texture2)
    {
        // SPONSOR_TIP sessions use the first path and every other session type uses the second; an
        // empty path sets mainTexture to null. Reading .material gives the renderer its own
        // material instance, so other objects sharing the material are unaffected.
        if (IXTELIXSingleton<RoomLoader>.Instance.sessionType == RoomLoader.SessionType.SPONSOR_TIP)
        {
            obj.GetComponent<MeshRenderer>().material.mainTexture = string.IsNullOrEmpty(texture1) ? null : Resources.Load(texture1) as Texture;
        }
        else
        {
            obj.GetComponent<MeshRenderer>().material.mainTexture = string.IsNullOrEmpty(texture2) ? null : Resources.Load(texture2) as Texture;
        }
    }

    private void BuildWalls(Transform parent)
    {
        foreach (Transform child in parent)
        {
            if (IsIncluded(child.gameObject) && child.gameObject.GetComponent<Collider>() == null)
            {
                child.gameObject.AddComponent<MeshCollider>();

                Rigidbody rigidBody = child.gameObject.AddComponent<Rigidbody>();

                rigidBody.mass = 0;
                rigidBody.drag = 0;
                rigidBody.angularDrag = 0;
                rigidBody.useGravity = false;
                rigidBody.isKinematic = true;

                child.gameObject.tag = "HumanoidCollidable";
            }
        }
    }

    private bool IsIncluded(GameObject obj)
    {
        // Unlike the lobby, only names containing "Wall_Long" or "Wall_Short" get wall colliders
        // here.
        if (Contains(obj.name, "Wall_Long") || Contains(obj.name, "Wall_Short"))
        {
            return true;
        }

        return false;
    }

    bool Contains(string objName, string phrase)
    {
        return objName.Contains(phrase);
    }

    private void SetupPlatform(Transform parent)
    {
        foreach (Transform child in parent)
        {
            if (child.gameObject.name.Contains("Platform"))
            {
                MeshCollider col = child.gameObject.AddComponent<MeshCollider>();
                // Convex means collisions use the platform mesh's convex hull rather than its
                // exact triangles.
                col.convex = true;
            }
        }
    }

    private void OnBundleLoaded(string aURL, AssetBundle aBundle)
    {
        if (aURL != mSettings.URL)
        {
            return;
        }
        AssetLoader.Instance.OnAssetBundleLoaded -= OnBundleLoaded;
        mAddedObject = Instantiate(aBundle.mainAsset) as GameObject;
    }

    public override void Undo()
    {
        base.Undo();
        Destroy(mAddedObject);
        mAddedObject = null;
    }
}
