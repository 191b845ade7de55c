/*
 * Builds the current room under the "Jobsite" object, picked by RoomLoader.currentRoom. The
 * cocktail lounge is instantiated alone. The practice room and every other room (as the expo hall)
 * also get the footprints prefab and start the scene load. The room then gets door assignments,
 * seat teleport points and mesh colliders on its direct children. Undo destroys the room instance.
 */
using UnityEngine;

public class AddConferenceHallCommand : AbstractCommand
{
    private AddConferenceHallParameter mSettings;
    private GameObject mAddedObject;

    public AddConferenceHallCommand(AbstractParameter aObjectSettings)
        : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as AddConferenceHallParameter;
    }

    public override void Execute()
    {
        base.Execute();

        LoadLocalConferenceHall();
    }

    void LoadLocalConferenceHall()
    {
        GameObject confHall = null;

        // Any room other than the lounge and the practice room loads the expo hall.
        if (IXTELIXSingleton<RoomLoader>.Instance.currentRoom != RoomLoader.ROOMS.COCKTAIL_LOUNGE && IXTELIXSingleton<RoomLoader>.Instance.currentRoom != RoomLoader.ROOMS.PRACTICE_ROOM)
        {
            GameObject g = Instantiate(Resources.Load("Conference_Hall_Footprints")) as GameObject;
            g.transform.parent = GameObject.Find("Jobsite").transform;
            g.transform.localPosition = new Vector3(0f, 0f, 0f);
            g.transform.localEulerAngles = Vector3.zero;

            confHall = Instantiate(Resources.Load("Expo_Hall")) as GameObject;
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.StartLoadScene();
        }
        else if (IXTELIXSingleton<RoomLoader>.Instance.currentRoom == RoomLoader.ROOMS.COCKTAIL_LOUNGE)
        {
            confHall = Instantiate(Resources.Load("Cocktail_Lounge")) as GameObject;
        }
        else if (IXTELIXSingleton<RoomLoader>.Instance.currentRoom == RoomLoader.ROOMS.PRACTICE_ROOM)
        {
            GameObject g = Instantiate(Resources.Load("Conference_Hall_Footprints")) as GameObject;
            g.transform.parent = GameObject.Find("Jobsite").transform;
            g.transform.localPosition = new Vector3(0f, 0f, 0f);
            g.transform.localEulerAngles = Vector3.zero;

            confHall = Instantiate(Resources.Load("Practice_Room")) as GameObject;
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.StartLoadScene();
        }

        // The room is placed at the Jobsite origin with no rotation.
        mAddedObject = confHall;
        confHall.transform.parent = GameObject.Find("Jobsite").transform;
        confHall.transform.localPosition = Vector3.zero;
        confHall.transform.localEulerAngles = Vector3.zero;

        // Door assignments are made before seats and walls are added.
        IXTELIXSingleton<RoomLoader>.Instance.CreateDoorAssignments(confHall.transform);

        BuildChairs(confHall.transform);
        BuildWalls(confHall.transform);
    }

    void BuildChairs(Transform parent)
    {
        // Only direct children of the room are checked, by substring of their name.
        foreach (Transform child in parent)
        {
            if (child.gameObject.name.Contains("Chair"))
            {
                // spawn the teleport location
                GameObject g = Instantiate(Resources.Load("TeleportToSeat") as GameObject);

                // A matching child must have at least one child, which becomes the seat the
                // teleport point and sit component attach to.
                Transform chair = child.GetChild(0);

                Utilities.SetAtOriginOfParent(g.transform, chair);

                // A trigger collider on the seat, not a solid one.
                chair.gameObject.AddComponent<BoxCollider>().isTrigger = true;

                chair.gameObject.AddComponent<IXTELIXSitInChair>();
            }

            // Sofa transform
            if (child.gameObject.name.Contains("Sofa"))
            {
                // spawn the teleport location
                GameObject g = Instantiate(Resources.Load("TeleportToSofa") as GameObject);

                Transform sofa = child.GetChild(0);

                Utilities.SetAtOriginOfParent(g.transform, sofa);

                sofa.gameObject.AddComponent<BoxCollider>().isTrigger = true;

                // Sofas are initialised with EXPO_HALL whichever room is loaded.
                sofa.gameObject.AddComponent<IXTELIXSitInSofa>().Init(RoomLoader.ROOMS.EXPO_HALL);
            }
        }
    }

    void BuildWalls(Transform parent)
    {
        foreach (Transform chGround in parent)
        {
            // Parts that already have a collider are left as they are.
            if (NotExluded(chGround.gameObject))
            {
                if (chGround.gameObject.GetComponent<Collider>() == null)
                {
                    chGround.gameObject.AddComponent(typeof(MeshCollider));

                    Rigidbody rig = chGround.gameObject.AddComponent<Rigidbody>();
                    rig.mass = 0;
                    rig.drag = 0;
                    rig.angularDrag = 0;
                    rig.useGravity = false;
                    rig.isKinematic = true;

                    chGround.gameObject.tag = "HumanoidCollidable";
                }
            }
        }
    }

    bool NotExluded(GameObject obj)
    {
        // Ceilings, carpets, sconces, floor tiles and seating get no mesh collider or Rigidbody.
        if (Contains(obj.name, "Ceiling_Tile") ||
            Contains(obj.name, "Ceiling_Tray") ||
            Contains(obj.name, "Lounge_Carpet") ||
            Contains(obj.name, "Wall_Sconce") ||
            Contains(obj.name, "Chair") ||
            Contains(obj.name, "Sofa") ||
            Contains(obj.name, "Floor_Tile"))
            return false;

        return true;
    }

    bool Contains(string objName, string phrase)
    {
        return objName.Contains(phrase);
    }

    void OnBundleLoaded(string aURL, AssetBundle aBundle)
    {
        if (aURL != mSettings.URL)
            return;

        AssetLoader.Instance.OnAssetBundleLoaded -= OnBundleLoaded;
        mAddedObject = Instantiate(aBundle.mainAsset) as GameObject;
    }

    public override void Undo()
    {
        base.Undo();

        // Only the room instance is destroyed.
        Destroy(mAddedObject);
        mAddedObject = null;
    }
}
