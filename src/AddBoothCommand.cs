/*
 * Builds one expo booth from an AddBoothParameter and then dresses it up. Booths whose IDs are in
 * a fixed list are skipped. BoothType 0 uses the bundled Booth_Generic prefab. Any other type
 * comes from an asset bundle, either already cached by AssetLoader or delivered later through its
 * OnAssetBundleLoaded event. Every path ends in FinishBoothSetup, which parents the booth,
 * requests its textures through WebCallsUtil, adds colliders, video and pamphlet viewers, and an
 * audio zone. boothParent holds the booth root that those later steps walk, so it must be set
 * before they run.
 */
using UnityEngine;

public class AddBoothCommand : AbstractCommand
{
    private AddBoothParameter mSettings;
    private GameObject mAddedObject;
    private int boothID;
    /// <summary>
    /// Root transform of the booth being built; the texture, wall, viewer and audio steps all read
    /// it.
    /// </summary>
    private Transform boothParent;

    /// <summary>
    /// LoadBooth overwrites this before subscribing for a bundle, and OnBundleLoaded only accepts a
    /// bundle whose URL equals the overwritten value.
    /// </summary>
    private string boothURL = "https://expo-content.example/Content/BoothType/1/Booth_Type";

    public AddBoothCommand(AbstractParameter aObjectSettings)
        : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as AddBoothParameter;
    }

    public override void Execute()
    {
        base.Execute();

        // Copied into a field first because IsBoothExcluded reads the field, not the settings.
        boothID = this.mSettings.ID;

        LoadBooth();
    }

    void LoadLocalBooth()
    {
        // Builds the type-0 booth from Resources and places it under the booth slot for
        // mSettings.ID.
        GameObject g = Instantiate(Resources.Load("Booth_Generic")) as GameObject;

        g.name = "Booth" + mSettings.ID;

        Transform h = Utilities.GetBooth(mSettings.ID).transform;

        g.transform.parent = h.transform;

        // X and Z are zeroed so the booth sits on the slot's origin, while the prefab's own local
        // height is kept.
        g.transform.localPosition = new Vector3(0f, g.transform.localPosition.y, 0f);

        g.transform.localEulerAngles = Vector3.zero;

        boothParent = g.transform;

        mAddedObject = g;
    }

    void LoadBooth()
    {
        // An excluded ID makes Execute create nothing at all.
        if (!IsBoothExcluded())
        {
            int boothType = (mSettings.BoothType == 0) ? 0 : mSettings.BoothType;

            if (boothType == 0)
            {
                LoadLocalBooth();
                FinishBoothSetup(mAddedObject);
            }
            else
            {
                // The per-type bundle URL; for example, type 3 gives a path ending in
                // "/BoothType/3/Booth_Type3.unity3d".
                boothURL = "https://expo-content.example/Content/BoothType/" + boothType + "/Booth_Type" + boothType + ".unity3d";

                // A non-null result means the bundle is already available, so setup finishes at
                // once and no event subscription is made.
                GameObject asset = AssetLoader.Instance.GetObject(boothURL, 1);
                if (asset != null)
                {
                    mAddedObject = asset;
                    FinishBoothSetup(mAddedObject);
                    return;
                }

                // Otherwise setup waits until AssetLoader reports a loaded bundle, which arrives
                // in OnBundleLoaded.
                AssetLoader.Instance.OnAssetBundleLoaded += OnBundleLoaded;
            }
        }
    }

    bool IsBoothExcluded()
    {
        // A fixed list of booth IDs for which no booth is built.
        if (boothID == 2 || boothID == 3 || boothID == 4 || boothID == 5 || boothID == 6 ||
            boothID == 7 || boothID == 8 || boothID == 11 || boothID == 50 || boothID == 51 ||
            boothID == 52 || boothID == 53 || boothID == 54 || boothID == 55 || boothID == 56 ||
            boothID == 57 || boothID == 58 || boothID == 59)
        {
            return true;
        }
        return false;
    }

    void FinishBoothSetup(GameObject newBooth)
    {
        newBooth.name = "Booth" + mSettings.ID;
        int subject = mSettings.ID;
        // The booth slot is normally looked up by ID, but any Version other than 1 is used as the
        // slot ID instead; for example, ID 12 with Version 3 is placed under booth slot 3.
        if (mSettings.Version != 1) subject = mSettings.Version;

        Transform b = Utilities.GetBooth(subject).transform;
        newBooth.transform.parent = b.transform;
        newBooth.transform.localPosition = new Vector3(0f, newBooth.transform.localPosition.y, 0f);
        newBooth.transform.localEulerAngles = Vector3.zero;
        boothID = this.mSettings.ID;
        boothParent = newBooth.transform;

        // Type-0 booths take every image from Resources; other types mix Resources images with
        // downloaded ones.
        if (mSettings.BoothType == 0)
        {
            LoadLocalTextures();
        }
        else
        {
            LoadNetworkedTextures();
        }
        // Walls are built before the viewers and audio zone are attached, so only the booth's own
        // children at this point can gain colliders.
        BuildWalls();
        LoadViewers();
        AddAudioZone();
    }

    void LoadLocalTextures()
    {
        CommLineIn m = (CommLineIn)FindObjectOfType(typeof(CommLineIn));
        for (int i = 0; i < boothParent.childCount; i++)
        {
            // Resources path of the child's image; for example, booth 12 with child "Booth_Table"
            // gives "Booth12/Booth_Table".
            string urlLocation = "Booth" + boothID + "/" + boothParent.GetChild(i).gameObject.name;
            // Each image request takes the next value of the shared counter.
            Utilities.uniqueID++;
            int uniqueID = Utilities.uniqueID;
            string b_objID = boothParent.GetChild(i).gameObject.name;
            // The final 1 marks the image as local, matching AddBoothImageCommand's IsLocal == 1
            // branch, which loads the URL from Resources.
            WebCallsUtil.AddBoothImage(m, "Jobsite", urlLocation, uniqueID, boothParent.gameObject.name, b_objID, 1);
        }
    }

    void LoadNetworkedTextures()
    {
        CommLineIn m = (CommLineIn)FindObjectOfType(typeof(CommLineIn));
        for (int i = 0; i < boothParent.childCount; i++)
        {
            // Curtains, monitors and the TV still use Resources images on networked booths.
            if (IsLocalTexture(boothParent.GetChild(i).gameObject))
            {
                string urlLocation = "Booth" + boothID + "/" + boothParent.GetChild(i).gameObject.name;
                Utilities.uniqueID++;
                int uniqueID = Utilities.uniqueID;
                string b_objID = boothParent.GetChild(i).gameObject.name;
                WebCallsUtil.AddBoothImage(m, "Jobsite", urlLocation, uniqueID, boothParent.gameObject.name, b_objID, 1);
            }
            else
            {
                string obName = boothParent.GetChild(i).gameObject.name;
                // Every other child's image is downloaded as "<childName>.png" from the folder for
                // this boothID, and the final 0 marks it as remote.
                string urlLocation = "https://expo-content.example/Content/Conference/1/Booth/" + boothID + "/" + obName + ".png";
                Utilities.uniqueID++;
                int uniqueID = Utilities.uniqueID;
                string b_objID = boothParent.GetChild(i).gameObject.name;
                WebCallsUtil.AddBoothImage(m, "Jobsite", urlLocation, uniqueID, boothParent.gameObject.name, b_objID, 0);
            }
        }
    }

    bool IsLocalTexture(GameObject obj)
    {
        // The monitor check is a substring match, so it also covers "Booth_Monitor 1", while "TV"
        // must match the whole name.
        if (Contains(obj.name, "Booth_Curtains") || Contains(obj.name, "Booth_Monitor") || obj.name == "TV")
            return true;

        return false;
    }

    /// <summary>
    /// Sets the viewers for each video in the booth (Monitor 1, Monitor 2, TV)
    /// </summary>
    void LoadViewers()
    {
        // Each search may return null; each Add*Viewer method then skips that viewer.
        AddMonitorViewer(Utilities.SearchDownForChild(boothParent, "Booth_Monitor", false));
        AddMonitor1Viewer(Utilities.SearchDownForChild(boothParent, "Booth_Monitor 1", false));
        AddTVViewer(Utilities.SearchDownForChild(boothParent, "TV", false));
        AddPamphletViewer(Utilities.SearchDownForChild(boothParent, "Booth_Pamphlet_Rack", false));
    }

    void AddMonitorViewer(GameObject view)
    {
        if (view != null)
        {
            GameObject viewer = null;

            // Booth type 2 uses its own variant of the monitor viewer prefab.
            if (mSettings.BoothType == 2)
                viewer = Instantiate(Resources.Load("Viewers/BoothMonitorViewer 2") as GameObject);
            else
                viewer = Instantiate(Resources.Load("Viewers/BoothMonitorViewer") as GameObject);


            // The viewer is placed at the first child of the found monitor object.
            Utilities.SetObjectTransform(viewer, Vector3.zero, Vector3.zero, Vector3.one, view.transform.GetChild(0), false);

            GameObject Trigger = Instantiate(Resources.Load("Viewers/BoothTriggerZone") as GameObject);
            // The trigger zone is first placed at the booth's origin and then moved under the
            // viewer, which by default keeps its world placement at the booth.
            Utilities.SetObjectTransform(Trigger, Vector3.zero, Vector3.zero, Vector3.one, this.mAddedObject.transform, false);

            Trigger.transform.SetParent(viewer.transform);

            // The second argument picks which of the booth's videos plays: 1 for the main monitor
            // and TV, 2 for "Booth_Monitor 1".
            Trigger.transform.GetChild(0).GetComponent<BoothVideo>().Init(boothID, 1, viewer.transform.GetChild(0).gameObject);
        }
    }

    void AddMonitor1Viewer(GameObject view)
    {
        if (view != null)
        {
            GameObject viewer = Instantiate(Resources.Load("Viewers/BoothMonitorViewer 1") as GameObject);
            Utilities.SetObjectTransform(viewer, Vector3.zero, Vector3.zero, Vector3.one, view.transform.GetChild(0), false);

            GameObject Trigger = Instantiate(Resources.Load("Viewers/BoothTriggerZone") as GameObject);
            Utilities.SetObjectTransform(Trigger, Vector3.zero, Vector3.zero, Vector3.one, this.mAddedObject.transform, false);

            Trigger.transform.SetParent(viewer.transform);

            Trigger.transform.GetChild(0).GetComponent<BoothVideo>().Init(boothID, 2, viewer.transform.GetChild(0).gameObject);
        }
    }

    void AddTVViewer(GameObject view)
    {
        if (view != null)
        {
            GameObject viewer = Instantiate(Resources.Load("Viewers/BoothTVViewer") as GameObject);
            Utilities.SetObjectTransform(viewer, Vector3.zero, Vector3.zero, Vector3.one, view.transform.GetChild(0), false);

            GameObject Trigger = Instantiate(Resources.Load("Viewers/BoothTriggerZone") as GameObject);
            Utilities.SetObjectTransform(Trigger, Vector3.zero, Vector3.zero, Vector3.one, this.mAddedObject.transform, false);

            Trigger.transform.SetParent(viewer.transform);

            Trigger.transform.GetChild(0).GetComponent<BoothVideo>().Init(boothID, 1, viewer.transform.GetChild(0).gameObject);
        }
    }

    void AddPamphletViewer(GameObject view)
    {
        if (view != null)
        {
            GameObject pamphletRack = Instantiate(Resources.Load("Viewers/PamphletViewer") as GameObject);
            // The rack is told the booth object's name and ID, then placed at the first child of
            // the found rack and parented to that rack's own parent.
            pamphletRack.GetComponent<PamphletRack>().Init(boothParent.gameObject.name, boothID);
            Utilities.SetAtOriginOfParent(pamphletRack.transform, view.transform.GetChild(0));
            pamphletRack.transform.parent = view.transform.parent;
        }
    }

    void AddAudioZone()
    {
        GameObject g = Instantiate(Resources.Load("BoothAudioZone") as GameObject);
        Utilities.SetAtOriginOfParent(g.transform, this.boothParent);

        // The interest group is 100 + booth ID, for example 112 for booth 12; as a byte, IDs above
        // 155 wrap around in an unchecked context, so 160 gives 4.
        g.transform.GetChild(0).gameObject.GetComponent<InterestGroupTrigger>().Init((byte)(100 + mSettings.ID), true);
    }

    void BuildWalls()
    {
        // Only direct children of the booth are visited.
        foreach (Transform chGround in this.boothParent)
        {
            if (NotExluded(chGround.gameObject))
            {
                // Children that already have a collider are left untouched.
                if (chGround.gameObject.GetComponent<Collider>() == null)
                {
                    chGround.gameObject.AddComponent(typeof(MeshCollider));

                    Rigidbody rig = chGround.gameObject.AddComponent<Rigidbody>();
                    // The Rigidbody is kinematic and ignores gravity, so it only serves collision
                    // and does not move the mesh.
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
        // Substring matches, so "TV" also excludes "TV_Stand" and "Booth_Monitor" also excludes
        // "Booth_Monitor 1".
        if (Contains(obj.name, "Booth_Backdrop") || Contains(obj.name, "TV") || Contains(obj.name, "Booth_Monitor"))
            return false;

        return true;
    }

    bool Contains(string objName, string phrase)
    {
        return objName.Contains(phrase);
    }

    void OnBundleLoaded(string aURL, AssetBundle aBundle)
    {
        // Bundles loaded for other requests are ignored, and the handler stays subscribed until
        // its own bundle arrives.
        if (aURL != boothURL)
            return;

        AssetLoader.Instance.OnAssetBundleLoaded -= OnBundleLoaded;
        mAddedObject = Instantiate(aBundle.mainAsset) as GameObject;
        // FinishBoothSetup renames the object again to "Booth" + ID.
        mAddedObject.name = "LoadedBooth";
        if (mAddedObject != null)
        {
            FinishBoothSetup(mAddedObject);
        }
    }
}
