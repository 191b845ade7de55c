/*
 * Applies one image to a single named part of a booth, found by the booth object's name. When
 * IsLocal is 1, the texture comes from Resources, with a fallback to a resource named after the
 * part. Otherwise, listed parts are downloaded through AssetLoader.ApplyImageToTexture, whose
 * callback UpdateImageShader either switches the part to the unlit shader or removes the part when
 * no texture arrived. Removing a stand also removes its monitor or TV.
 */
using UnityEngine;

public class AddBoothImageCommand : AbstractCommand
{

    private AddBoothImageParameter mSettings;
    /// <summary>
    /// URL last requested by this instance; running the same instance again with that URL skips the
    /// download.
    /// </summary>
    protected string mLastImage;
    protected bool mFinishedLoading;
    private GameObject boothObject;

    public AddBoothImageCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as AddBoothImageParameter;
    }

    public override void Execute()
    {
        base.Execute();

        if (mSettings.IsLocal == 1)
            LoadLocalTexture();
        else
            LoadTexture();
    }

    void LoadLocalTexture()
    {
        // mSettings.BoothID is used as a GameObject name here, not as a number.
        GameObject b = GameObject.Find(mSettings.BoothID);

        if (b != null)
        {
            boothObject = Utilities.GetBoothObject(b.transform, mSettings.BoothObjectID);
            if (boothObject != null)
            {
                Texture texture = Resources.Load(mSettings.URL) as Texture;
                if (texture != null)
                    boothObject.GetComponent<Renderer>().material.mainTexture = texture;
                else
                {
                    // Both monitors share the "Booth_Monitor" fallback texture; this rewrites the
                    // setting itself, so later uses see the shortened name.
                    if (mSettings.BoothObjectID == "Booth_Monitor 1") mSettings.BoothObjectID = "Booth_Monitor";
                    texture = Resources.Load(mSettings.BoothObjectID) as Texture;
                    if (texture != null)
                    {
                        boothObject.GetComponent<Renderer>().material.mainTexture = texture;
                        // Only fallback textures are switched to the unlit shader here.
                        boothObject.GetComponent<Renderer>().material.shader = SettingsManager.Instance.unlitTextured;
                    }
                }
            }
        }
    }

    void LoadTexture()
    {
        GameObject b = GameObject.Find(mSettings.BoothID);

        if (b != null)
        {
            // Only parts in CheckList are handled on this path; curtains, monitors and the TV fall
            // through to the log below.
            if (CheckList(mSettings.BoothObjectID))
            {
                boothObject = Utilities.GetBoothObject(b.transform, mSettings.BoothObjectID);
                if (boothObject != null)
                {
                    // Only change the image if the new URL is different
                    if (mLastImage != mSettings.URL && !string.IsNullOrEmpty(mSettings.URL))
                    {
                        mFinishedLoading = false;

                        // If its empty, first give it a default image, or else it shows a texture or material thats empty
                        if (boothObject.GetComponent<Renderer>().material.mainTexture == null)
                        {
                            // A 4x4 placeholder keeps the material from showing empty while the
                            // download runs.
                            boothObject.GetComponent<Renderer>().material.mainTexture = new Texture2D(4, 4, TextureFormat.RGB24, false);
                        }

                        // UpdateImageShader runs as the callback once the image is applied.
                        AssetLoader.Instance.ApplyImageToTexture(mSettings.URL, boothObject, UpdateImageShader);

                        // Then save off the URL to handle the next request
                        mLastImage = mSettings.URL;
                    }
                    else
                    {
                        // With a repeated or empty URL nothing is downloaded; the part is made
                        // fully opaque and checked at once. If the URL is empty and the part has
                        // no texture, it is removed.
                        Color c = boothObject.GetComponent<Renderer>().material.color;
                        c.a = 1f;
                        boothObject.GetComponent<Renderer>().material.color = c;
                        UpdateImageShader();
                    }
                    
                }
            }
            if (mSettings.BoothObjectID == "Booth_Curtains" || mSettings.BoothObjectID == "TV" || 
                mSettings.BoothObjectID == "Booth_Monitor" || mSettings.BoothObjectID == "Booth_Monitor 1")
                Debug.Log(mSettings.BoothObjectID);
        }
    }

    bool CheckList(string id)
    {
        if (
             id == "Booth_Backdrop_Large" ||
             id == "Booth_Backdrop_Small1" ||
             id == "Booth_Backdrop_Small2" ||
             id == "Booth_Backdrop_Small3" ||
             id == "Booth_Backdrop_Small4" ||
             id == "Booth_Pamphlet_Rack" ||
             id == "Booth_Stand" ||
             id == "Booth_Stand 1" ||
             id == "TV_Stand" ||
             id == "Booth_Pamphlet_Page1" ||
             id == "Booth_Pamphlet_Page2" ||
             id == "Booth_Table")
            return true;

        return false;
    }

    /// <summary>
    /// When the image is done changing, update the shader and any viewers necessary
    /// </summary>
    protected void UpdateImageShader()
    {
        // A missing texture after loading means the booth has no image for this part, so the part
        // is deleted along with what stands on it.
        if (boothObject.GetComponent<Renderer>().material.mainTexture == null)
        {
            if ((this.mSettings.BoothObjectID == "Booth_Stand 1"))
            {
                // Either stand removes whichever monitor is nearest to it, chosen by
                // FindAndDeleteMonitor.
                FindAndDeleteMonitor("Booth_Monitor", "Booth_Monitor 1");
            }

            if (this.mSettings.BoothObjectID == "Booth_Stand")
            {
                FindAndDeleteMonitor("Booth_Monitor", "Booth_Monitor 1");
            }

            if (this.mSettings.BoothObjectID == "TV_Stand")
            {
                FindAndDelete("TV");
            }

            Utilities.DestroyObject(boothObject);
            return;
        }

        boothObject.GetComponent<Renderer>().material.shader = SettingsManager.Instance.unlitTextured;
    }

    void FindAndDelete(string objName)
    {
        GameObject b = Utilities.GetBoothObject(GameObject.Find(mSettings.BoothID).transform, objName);
        Utilities.DestroyObject(b);
    }

    void FindAndDeleteMonitor(string objName1, string objName2)
    {
        // Resolves the two candidates under the booth; if one is missing, the other is deleted
        // without a distance check.
        GameObject parentOfBoth = GameObject.Find(mSettings.BoothID);
        GameObject child1 = Utilities.GetBoothObject(parentOfBoth.transform, objName1);
        GameObject child2 = Utilities.GetBoothObject(parentOfBoth.transform, objName2);
        if (child1 == null) { Utilities.DestroyObject(child2); return; }
        if (child2 == null) { Utilities.DestroyObject(child1); return; }
        // Deletes the monitor closer to this stand; for example, distances 1.2 and 3.5 delete the
        // first, and a tie deletes the second.
        if (Vector3.Distance(boothObject.transform.position, child1.transform.position) <
            Vector3.Distance(boothObject.transform.position, child2.transform.position))
            Utilities.DestroyObject(child1);
        else
            Utilities.DestroyObject(child2);
    }
}
