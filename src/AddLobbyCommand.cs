/*
 * Builds the lobby by instantiating the "Lobby" prefab from Resources under the scene object named
 * "Jobsite", then preparing its direct children. Seat objects get a teleport marker, a trigger
 * collider and a sit component. Most other children become kinematic mesh colliders tagged for
 * humanoid collision. Execute runs the whole build and keeps the instance in mAddedObject so Undo
 * can destroy it. Only direct children of the lobby root are inspected, not deeper descendants.
 */
using System;
using Photon.Pun;
using UnityEngine;

public class AddLobbyCommand : AbstractCommand
{
    AddLobbyParameter mSettings;
    /// <summary>
    /// Root of the lobby created by the last Execute; Undo destroys it and resets it to null.
    /// </summary>
    GameObject mAddedObject;

    public AddLobbyCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as AddLobbyParameter;
    }

    public override void Execute()
    {
        base.Execute();
        LoadLocalLobby();
    }

    private void LoadLocalLobby()
    {
        GameObject lobbyObject = Instantiate(Resources.Load("Lobby")) as GameObject;
        mAddedObject = lobbyObject;
        // GameObject.Find only returns active objects, so an active "Jobsite" must exist before
        // Execute or this line throws.
        lobbyObject.transform.parent = GameObject.Find("Jobsite").transform;
        IXTELIXSingleton<RoomLoader>.Instance.CreateDoorAssignments(lobbyObject.transform);
        // Seats are built before walls; BuildWalls then skips anything that already has a Collider
        // and, through NotExluded, any name containing "Chair" or "Sofa".
        BuildChairs(lobbyObject.transform);
        BuildWalls(lobbyObject.transform);
    }

    private void BuildChairs(Transform parent)
    {
        foreach (Transform child in parent)
        {
            // The name tests are separate ifs, so a child whose name contains both "Chair" and
            // "Sofa" is set up twice.
            if (child.gameObject.name.Contains("Chair"))
            {
                GameObject teleportChairPrefab = Instantiate(Resources.Load("TeleportToSeat") as GameObject);
                // Every matching seat object needs at least one child; the trigger and sit
                // component go on that first child, not on the matched object.
                Transform chair = child.GetChild(0);
                Utilities.SetAtOriginOfParent(teleportChairPrefab.transform, chair);
                // A BoxCollider added at runtime is fitted by Unity to the object's mesh bounds,
                // so the trigger matches the seat's shape.
                chair.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                chair.gameObject.AddComponent<IXTELIXSitInChair>();
            }

            if (child.gameObject.name.Contains("Sofa"))
            {
                GameObject teleportSofaPrefab = Instantiate(Resources.Load("TeleportToSofa") as GameObject);
                Transform sofa = child.GetChild(0);
                Utilities.SetAtOriginOfParent(teleportSofaPrefab.transform, sofa);
                sofa.gameObject.AddComponent<BoxCollider>().isTrigger = true;
                sofa.gameObject.AddComponent<IXTELIXSitInSofa>().Init(RoomLoader.ROOMS.LOBBY);
            }

			// Names containing "Couch" get the same sofa setup as "Sofa", including the LOBBY room
			// passed to Init.
			if(child.gameObject.name.Contains("Couch"))
            {
				GameObject teleportSofaPrefab = Instantiate(Resources.Load("TeleportToSofa") as GameObject);
				Transform sofa = child.GetChild(0);
				Utilities.SetAtOriginOfParent(teleportSofaPrefab.transform, sofa);
				sofa.gameObject.AddComponent<BoxCollider>().isTrigger = true;
				sofa.gameObject.AddComponent<IXTELIXSitInSofa>().Init(RoomLoader.ROOMS.LOBBY);
			}
        }
    }

    private void BuildWalls(Transform parent)
    {
        foreach (Transform child in parent)
        {
            // Only children without a Collider are converted, so an object that already collides
            // keeps its own collider.
            if (NotExluded(child.gameObject) && child.gameObject.GetComponent<Collider>() == null)
            {
                child.gameObject.AddComponent<MeshCollider>();

                Rigidbody rigidBody = child.gameObject.AddComponent<Rigidbody>();

                rigidBody.mass = 0;
                rigidBody.drag = 0;
                rigidBody.angularDrag = 0;
                rigidBody.useGravity = false;
                // Kinematic with gravity off, the wall never moves under physics but still blocks
                // other bodies.
                rigidBody.isKinematic = true;

                child.gameObject.tag = "HumanoidCollidable";
            }
        }
    }

    private bool NotExluded(GameObject obj)
    {
        // Matching is a case-sensitive substring test, e.g. "Lobby_Floor_Tile_12" is excluded.
        // "Couch" is not on this list, so a couch object without its own collider still becomes a
        // wall collider.
        if (Contains(obj.name, "LobbyCarpet") ||
            Contains(obj.name, "Lobby_Floor_Tile") ||
            Contains(obj.name, "Ceiling_Tray") ||
            Contains(obj.name, "Wall_Sconce") ||
			Contains(obj.name, "Sofa") ||
			Contains(obj.name, "Chair") ||
			Contains(obj.name, "Window_Background") ||
            Contains(obj.name, "MeetingRoomHud") ||
			Contains(obj.name, "MeetingRoomToolTip") ||
			Contains(obj.name, "Lobby_Ceiling_Tile"))
        {
            return false; // Do not include floor objects
        }

        return true; // Include all the other objects
    }

    bool Contains(string objName, string phrase)
    {
        return objName.Contains(phrase);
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
