/*
 * Chooses the local player's avatar from DoNotDestroyData.Gender on Awake: 0 selects the male
 * model, while 1 and above index femaleModels at Gender minus one. The chosen model becomes both
 * HumanoidControl's remote avatar and its current avatar. The manager's avatar transform is then
 * located in the spawned clone, so its meshes can be retextured from Resources paths stored in
 * DoNotDestroyData. The female path also repositions the meeting HUD and the colliders before
 * retexturing.
 */
using Passer.Humanoid;
using UnityEngine;

public class HumanoidGender : MonoBehaviour
{
    public GameObject maleModel;

    public System.Collections.Generic.List<GameObject> femaleModels;
    /// <summary>
    /// Copied from DoNotDestroyData.Gender in ApplyFemaleCustomization; Awake reads the singleton
    /// directly, not this field.
    /// </summary>
    public int gender;

    /// <summary>
    /// May be left unset in the inspector; the female path then looks for an object named
    /// MeetingRoomHud.
    /// </summary>
    public GameObject meetingHUD;
    public Transform colliders;

    void Awake()
    {
        HumanoidControl humanoidControl = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidControl;

        if (IXTELIXSingleton<DoNotDestroyData>.Instance.Gender == 0)
        {
            humanoidControl.remoteAvatar = this.maleModel;
            humanoidControl.ChangeAvatar(this.maleModel);
            // Searches the humanoid for the instantiated avatar by its clone name, so this line
            // must follow ChangeAvatar. ApplyLocalMaleCustomizations relies on the avatar it
            // stores.
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.avatar = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid().transform.SearchDownForChild("Avatar_MakeHuman_medium_TP(Clone)").transform;

            ApplyLocalMaleCustomizations();
            // Returning here keeps the female setup below from running for Gender 0.
            return;
        }

        // Gender must lie between 1 and femaleModels.Count. Example: Gender 2 selects
        // femaleModels[1].
        humanoidControl.remoteAvatar = this.femaleModels[IXTELIXSingleton<DoNotDestroyData>.Instance.Gender - 1];
        humanoidControl.ChangeAvatar(this.femaleModels[IXTELIXSingleton<DoNotDestroyData>.Instance.Gender - 1]);
        if (null == meetingHUD)
        {
            meetingHUD = GameObject.Find("MeetingRoomHud");
        }
        if (null != meetingHUD)
        {
            // Only the female path calls FemaleSetup, passing this fixed position.
            meetingHUD.GetComponent<HudPositionManager>().FemaleSetup(new Vector3(-0.501f, 1.626f, 0.504f));
        }
        // Assigns position, not localPosition, so the colliders go to this fixed world-space
        // point.
        colliders.transform.position = new Vector3(0.004f, 0.699f, 0.156f);
        ApplyFemaleCustomization();
    }

    /// <summary>
    /// Finds four meshes under the manager's avatar by exact child name and sets each one's main
    /// texture. Reading renderer.material gives each mesh its own material instance, so the shared
    /// material is left unchanged. If Resources.Load finds nothing or the asset is not a Texture,
    /// the as-cast yields null and the mesh gets no main texture.
    /// </summary>
    private void ApplyLocalMaleCustomizations()
    {
        GameObject mmShirt = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.avatar.SearchDownForChild("MakeHuman_simpleTshirt_longsleeves_gameMesh").gameObject;
        GameObject mmPants = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.avatar.SearchDownForChild("MakeHuman_simpleJeans_GameMesh").gameObject;
        GameObject mmSkin = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.avatar.SearchDownForChild("MakeHuman_simpleascottkMesh").gameObject;
        GameObject mmShoes = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.avatar.SearchDownForChild("MakeHuman_simpleClassicShoes_gameMesh").gameObject;

        mmSkin.GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load(IXTELIXSingleton<DoNotDestroyData>.Instance.SkinColor) as Texture;
        mmShirt.GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load(IXTELIXSingleton<DoNotDestroyData>.Instance.ShirtColor) as Texture;
        mmPants.GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load(IXTELIXSingleton<DoNotDestroyData>.Instance.PantsColor) as Texture;
        mmShoes.GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load(IXTELIXSingleton<DoNotDestroyData>.Instance.ShoesColor) as Texture;
    }

    private void ApplyFemaleCustomization()
    {
        // Gender must be 1 to 4 here, since only those branches assign the meshes used after them.
        GameObject eyeMesh = null;
        GameObject hairMesh = null;
        GameObject skinMesh = null;
        GameObject shoesMesh = null;
        GameObject outfitMesh = null;

        gender = IXTELIXSingleton<DoNotDestroyData>.Instance.Gender;

        // Each branch finds its avatar clone by name across the whole scene and stores it on the
        // manager before searching it. Models 1 and 2 share their hair and skin meshes and differ
        // only in outfit. Models 3 and 4 each use their own hair and skin meshes, and all four
        // share the eye and shoe meshes.
        if (gender == 1)
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.avatar = GameObject.Find("female001(Clone)").transform;
            Transform avatar = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.avatar;

            eyeMesh =avatar.SearchDownForChild("low-polyMesh").gameObject;
            hairMesh = avatar.SearchDownForChild("braid01Mesh").gameObject;
            skinMesh = avatar.SearchDownForChild("female01Mesh").gameObject;
            shoesMesh = avatar.SearchDownForChild("elvs_basic_flatshoe2aMesh").gameObject;
            outfitMesh = avatar.SearchDownForChild("female_elegantsuit01Mesh").gameObject;
        }
        else if (gender == 2)
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.avatar = GameObject.Find("female002(Clone)").transform;
            Transform avatar = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.avatar;

            eyeMesh = avatar.SearchDownForChild("low-polyMesh").gameObject;
            hairMesh = avatar.SearchDownForChild("braid01Mesh").gameObject;
            skinMesh = avatar.SearchDownForChild("female01Mesh").gameObject;
            shoesMesh = avatar.SearchDownForChild("elvs_basic_flatshoe2aMesh").gameObject;
            outfitMesh = avatar.SearchDownForChild("female_casualsuit01Mesh").gameObject;
        }
        else if (gender == 3)
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.avatar = GameObject.Find("female003(Clone)").transform;
            Transform avatar = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.avatar;

            eyeMesh = avatar.SearchDownForChild("low-polyMesh").gameObject;
            hairMesh = avatar.SearchDownForChild("cornrowsofelv5Mesh").gameObject;
            skinMesh = avatar.SearchDownForChild("female003Mesh").gameObject;
            shoesMesh = avatar.SearchDownForChild("elvs_basic_flatshoe2aMesh").gameObject;
            outfitMesh = avatar.SearchDownForChild("female_elegantsuit01Mesh").gameObject;
        }
        else if (gender == 4)
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.avatar = GameObject.Find("female004(Clone)").transform;
            Transform avatar = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.avatar;

            eyeMesh = avatar.SearchDownForChild("low-polyMesh").gameObject;
            hairMesh = avatar.SearchDownForChild("afro01Mesh").gameObject;
            skinMesh = avatar.SearchDownForChild("female004Mesh").gameObject;
            shoesMesh = avatar.SearchDownForChild("elvs_basic_flatshoe2aMesh").gameObject;
            outfitMesh = avatar.SearchDownForChild("female_casualsuit01Mesh").gameObject;
        }

        // The same five DoNotDestroyData paths apply to whichever female model was chosen.
        eyeMesh.GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load(IXTELIXSingleton<DoNotDestroyData>.Instance.FemaleEyeColor) as Texture;
        hairMesh.GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load(IXTELIXSingleton<DoNotDestroyData>.Instance.FemaleHairStyle) as Texture;
        skinMesh.GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load(IXTELIXSingleton<DoNotDestroyData>.Instance.FemaleSkinColor) as Texture;
        shoesMesh.GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load(IXTELIXSingleton<DoNotDestroyData>.Instance.FemaleShoeColor) as Texture;
        outfitMesh.GetComponent<SkinnedMeshRenderer>().material.mainTexture = Resources.Load(IXTELIXSingleton<DoNotDestroyData>.Instance.FemaleOutfit) as Texture;
    }
}
