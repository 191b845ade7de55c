/*
 * Drives an avatar customisation screen that switches between one male model and four female
 * models, shows the option panels for the chosen model and puts saved or default textures on that
 * model's meshes. Every selection goes through ChooseBaseModel. It records the choice on the
 * shared DoNotDestroyData singleton and in PlayerPrefs, then runs the UI, shoe, eye, outfit, hair
 * and skin steps in that fixed order. The option steps point IXTELIXAvatarTypeMessenger entries at
 * the active model's SkinnedMeshRenderer. The skin step loads each part's texture from Resources
 * by a string key and writes that key back to both stores. A private flag lets only the first pass
 * after a saved gender is found reuse stored keys; later passes fall back to the chosen model's
 * default sprite names.
 */
using Photon.Pun;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;

/// <summary>
/// Many references below are used without a null check, so they must be assigned before Start runs:
/// the hair and outfit panels, the meshes, the current-selection images and the default sprites.
/// Only the checkmarks, model objects, model button images, panel arrays and the hair, outfit and
/// skin arrays are checked for null first.
/// </summary>
[System.Serializable]
public class AvatarOptionsHandler : MonoBehaviour
{        
    

	#region Enumerations
	/// <summary>
	/// The int value is what gets saved in PlayerPrefs and on DoNotDestroyData, so MALE is 0 and
	/// FEMALE1 to FEMALE4 are 1 to 4. Several methods treat (int)m_Gender == 0 as the male case, so
	/// reordering these members would change both saved data and that test.
	/// </summary>
	public enum GENDER {  MALE, FEMALE1, FEMALE2, FEMALE3, FEMALE4 };
    #endregion
    [Header("Male GOs")]
    public Button MaleButton;
    
    /// <summary>
    /// Shown only while MALE is selected; UpdateGenderButtons skips it when unassigned.
    /// </summary>
    public Image MaleCheckmark;
    [Header("Female GOs")]
    public Button FemaleButton;    
    /// <summary>
    /// Shown for any of the four female models, so it stays on when switching among them.
    /// </summary>
    public Image FemaleCheckmark;

    /// <summary>
    /// MaleAvatar is shown only for MALE and hidden for every female model;
    /// UpdateFemaleModelVisibility null-checks it and toggles it together with the four female
    /// model objects.
    /// </summary>
    [Header("3D Avatar Models")]
    public GameObject MaleAvatar;
    public GameObject FemaleAvatar;

    /// <summary>
    /// Active only for MALE; UpdateAvatarUI toggles these only when both this array and
    /// FemalePanels are assigned.
    /// </summary>
    [Header("Male Option Panels")]
    public GameObject[] MalePanels;

    /// <summary>
    /// Active for every female model, the opposite of MalePanels.
    /// </summary>
    [Header("High Maintenance Female Option Panels")]
    public GameObject[] FemalePanels;
    /// <summary>
    /// Each entry is read for an Image and an IXTELIXAvatarTypeMessenger. Entry i receives sprite i
    /// of the active model's skin texture array and points its messenger at that model's skin mesh.
    /// If this array is null or empty, the whole female texture and PlayerPrefs pass in
    /// UpdateSkinAndPlayerPrefs is skipped.
    /// </summary>
    public GameObject[] FemaleSkinOptions;

    /// <summary>
    /// Button tints: the image of the selected female model turns green and the rest white; with
    /// MALE selected, all four are white.
    /// </summary>
    [Header("Female Model Options")]
    public Image Female1ButtonImage;
    public Image Female2ButtonImage;
    public Image Female3ButtonImage;
    public Image Female4ButtonImage;

    /// <summary>
    /// For a named female model only its own object is active; with MALE all four are hidden, and
    /// null entries are skipped.
    /// </summary>
    public GameObject Female1Model;
    public GameObject Female2Model;
    public GameObject Female3Model;
    public GameObject Female4Model;

    public Button skin1Button;
    public Button skin2Button;
    public Button skin3Button;
    public Button skin4Button;

    /// <summary>
    /// Preview images of the current skin, eye and shoe choice, shared by all four female models.
    /// ChooseBaseModel clears them, and CorrectCurrentSelections refills each by loading a Sprite
    /// whose Resources path equals the stored key.
    /// </summary>
    public Image currentSkin;
    public Image currentEyes;
    public Image currentShoes;

    /// <summary>
    /// Hair previews, one per hair panel group; FEMALE1 and FEMALE2 share the first, and only the
    /// image for the active model's group is refilled.
    /// </summary>
    public Image currentHair001and002;
    public Image currentHair003;
    public Image currentHair004;

    /// <summary>
    /// Outfit previews for the two outfit groups, FEMALE1 with FEMALE3 and FEMALE2 with FEMALE4.
    /// </summary>
    public Image currentOutfit001and003;
    public Image currentOutfit002and004;


    /// <summary>
    /// Each female model has five renderers whose material mainTexture receives the texture loaded
    /// for skin, hair, eyes, outfit and shoes, plus the sprites shown on FemaleSkinOptions.
    /// </summary>
    [Header("Mesh Targets")]
    [Header("Female001")]
    public SkinnedMeshRenderer F1SkinMesh;
    public SkinnedMeshRenderer F1HairMesh;
    public SkinnedMeshRenderer F1EyeMesh;
    public SkinnedMeshRenderer F1OutfitMesh;
    public SkinnedMeshRenderer F1ShoeMesh;
    /// <summary>
    /// Sprite i goes to FemaleSkinOptions[i]. The copy is done only when both arrays have the same
    /// length; for example, four sprites need four skin options.
    /// </summary>
    public Sprite[] Female001SkinTextures;

    [Header("Female002")]
    public SkinnedMeshRenderer F2SkinMesh;
    public SkinnedMeshRenderer F2HairMesh;
    public SkinnedMeshRenderer F2EyeMesh;
    public SkinnedMeshRenderer F2OutfitMesh;
    public SkinnedMeshRenderer F2ShoeMesh;
    public Sprite[] Female002SkinTextures;

    [Header("Female003")]
    public SkinnedMeshRenderer F3SkinMesh;
    public SkinnedMeshRenderer F3HairMesh;
    public SkinnedMeshRenderer F3EyeMesh;
    public SkinnedMeshRenderer F3OutfitMesh;
    public SkinnedMeshRenderer F3ShoeMesh;
    public Sprite[] Female003SkinTextures;

    [Header("Female004")]
    public SkinnedMeshRenderer F4SkinMesh;
    public SkinnedMeshRenderer F4HairMesh;
    public SkinnedMeshRenderer F4EyeMesh;
    public SkinnedMeshRenderer F4OutfitMesh;
    public SkinnedMeshRenderer F4ShoeMesh;
    public Sprite[] Female004SkinTextures;

    /// <summary>
    /// Female001and002HairPanel serves both FEMALE1 and FEMALE2; UpdateHairOptions points its
    /// messengers at F1HairMesh or F2HairMesh.
    /// </summary>
    [Header("Female001and002Hair")]
    public GameObject Female001and002HairPanel;
    public IXTELIXAvatarTypeMessenger[] Female001and002HairMessangers;

    /// <summary>
    /// The FEMALE3 and FEMALE4 hair panels are only shown or hidden; no messengers are retargeted
    /// for them here.
    /// </summary>
    [Header("Female003Hair")]
    public GameObject Female003HairPanel;

    [Header("Female004Hair")]
    public GameObject Female004HairPanel;

    /// <summary>
    /// Shared by FEMALE1 and FEMALE3; UpdateOutfitOptions points these messengers at F1OutfitMesh
    /// or F3OutfitMesh.
    /// </summary>
    [Header("Female001and003Outfit")]
    public GameObject Female001and003OutfitPanel;
    public IXTELIXAvatarTypeMessenger[] Female001and003OutfitMessangers;

    /// <summary>
    /// Shared by FEMALE2 and FEMALE4, retargeted to F2OutfitMesh or F4OutfitMesh.
    /// </summary>
    [Header("Female002and004Outfit")]
    public GameObject Female002and004OutfitPanel;
    public IXTELIXAvatarTypeMessenger[] Female002and004OutfitMessangers;

    /// <summary>
    /// UpdateShoeOptions writes indices 0 to 4 without checking the length, so this array needs at
    /// least five entries or an IndexOutOfRangeException is thrown on every model choice.
    /// </summary>
    [Header("Female Shoe Messangers")]
    public IXTELIXAvatarTypeMessenger[] femaleShoeMessangers;

    /// <summary>
    /// UpdateEyeOptions writes indices 0 to 2, so at least three entries are needed.
    /// </summary>
    [Header("Female Eye Messangers")]
    public IXTELIXAvatarTypeMessenger[] femaleEyeMessangers;    

    /// <summary>
    /// Only each default sprite's name is used. It becomes the PlayerPrefs value and the Resources
    /// path for both the mesh texture and the preview sprite, so an asset with exactly that name
    /// must be loadable from a Resources folder.
    /// </summary>
    [Header("Default F01")]
    public Sprite defaultF1Skin;
    public Sprite defaultF1Eyes;
    public Sprite defaultF1Hair;
    public Sprite defaultF1Shoes;
    public Sprite defaultF1Outfit;

    [Header("Default F02")]
    public Sprite defaultF2Skin;
    public Sprite defaultF2Eyes;
    public Sprite defaultF2Hair;
    public Sprite defaultF2Shoes;
    public Sprite defaultF2Outfit;

    [Header("Default F03")]
    public Sprite defaultF3Skin;
    public Sprite defaultF3Eyes;
    public Sprite defaultF3Hair;
    public Sprite defaultF3Shoes;
    public Sprite defaultF3Outfit;

    [Header("Default F04")]
    public Sprite defaultF4Skin;
    public Sprite defaultF4Eyes;
    public Sprite defaultF4Hair;
    public Sprite defaultF4Shoes;
    public Sprite defaultF4Outfit;


    /// <summary>
    /// Male defaults, used by name in the same way for skin, shirt, shoes and pants.
    /// </summary>
    [Header("Default Male")]
    public Sprite defaultMaleSkin;
    public Sprite defaultMaleShoes;
    public Sprite defaultMalePants;
    public Sprite defaultMaleShirt;

    /// <summary>
    /// Male renderers; UpdateSkinAndPlayerPrefs sets their material mainTexture from the male keys.
    /// </summary>
    [Header("Male Meshes")]
    public SkinnedMeshRenderer MaleSkinMesh;
    public SkinnedMeshRenderer MaleShoeMesh;
    public SkinnedMeshRenderer MalePantMesh;
    public SkinnedMeshRenderer MaleShirtMesh;

    public Image maleCurrentSkin;
    public Image maleCurrentShirt;
    public Image maleCurrentShoes;
    public Image maleCurrentPants;

    /// <summary>
    /// True only between Start finding a saved gender and the end of the first
    /// UpdateSkinAndPlayerPrefs call. While true, the part keys are read back from PlayerPrefs;
    /// once cleared, every later model choice uses the chosen model's default sprite names and
    /// overwrites the stored keys.
    /// </summary>
    private bool usePlayerPrefs = false;


    /// <summary>
    /// The selected model. Each Update step reads it, so ChooseBaseModel assigns it before any of
    /// them run.
    /// </summary>
    GENDER m_Gender;
    
    /// <summary>
    /// Restores the saved model if the gender key exists, otherwise starts on MALE with defaults,
    /// then applies it through ChooseBaseModel.
    /// </summary>
    private void Start()
    {        
        // DoNotDestroyData must already exist here; its GenderPrefKey names the PlayerPrefs entry
        // that holds the model as an int.
        string genderPrefKey = IXTELIXSingleton<DoNotDestroyData>.Instance.GenderPrefKey;
        if (PlayerPrefs.HasKey(genderPrefKey))
        {
            // The stored int is cast without a range check. A saved 2 restores FEMALE2, while a
            // value such as 7 is not a named member. Later steps then show the female panels but
            // no model, leave the outfit and hair panels hidden, and send the eye and shoe
            // messengers to the Female 1 meshes.
            this.m_Gender = (GENDER)PlayerPrefs.GetInt(genderPrefKey);
            // Tells the first skin pass to reuse the stored part keys rather than the defaults.
            usePlayerPrefs = true;
        }
        else
        {
            this.m_Gender = GENDER.MALE;
        }
        this.ChooseBaseModel(m_Gender);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
     
    /// <summary>
    /// Syncs everything that depends only on m_Gender: the gender on DoNotDestroyData, the male or
    /// female option panels, the gender checkmarks, which 3D model is active and the model button
    /// tints.
    /// </summary>
    private void UpdateAvatarUI()
	{
        if( null != IXTELIXSingleton<DoNotDestroyData>.Instance )
        {
            IXTELIXSingleton<DoNotDestroyData>.Instance.Gender = (int)m_Gender;            
        }

        // Both arrays must be assigned for either to be toggled; if one is null, neither set of
        // panels changes.
        if( null != FemalePanels && null != MalePanels )
        {
            foreach(GameObject avatarOptionPanel in FemalePanels)
            {
                //For High Maintenance Female Panels, showing these each time they are changed
                avatarOptionPanel.SetActive(m_Gender != GENDER.MALE);
            }
            foreach(GameObject avatarOptionPanel in MalePanels)
            {
                avatarOptionPanel.SetActive(m_Gender == GENDER.MALE);
            }            
        }

        this.UpdateGenderButtons();
        this.UpdateFemaleModelVisibility();
        this.UpdateFemaleModelButtons();
    }

    /// <summary>
    /// Selects MALE and stores the gender key; ChooseBaseModel also writes that key, so the final
    /// stored value is the same int, 0.
    /// </summary>
    public void ChangeGenderToMale() {
        this.m_Gender = GENDER.MALE;
        ChooseBaseModel(GENDER.MALE);
        PlayerPrefs.SetInt(IXTELIXSingleton<DoNotDestroyData>.Instance.GenderPrefKey, (int)m_Gender);

    }

    /// <summary>
    /// Choosing female always lands on FEMALE1; the other three are reached through the
    /// SwitchToFemale methods.
    /// </summary>
    public void ChangeGenderToFemale()
    {
        this.m_Gender = GENDER.FEMALE1;
        ChooseBaseModel(GENDER.FEMALE1);
    }

    //Show the checkmark on the male or female button
    private void UpdateGenderButtons()
    {
        if (MaleCheckmark != null)
        {
            MaleCheckmark.gameObject.SetActive(m_Gender == GENDER.MALE);
        }
        if (FemaleCheckmark != null)
        {
            FemaleCheckmark.gameObject.SetActive(m_Gender != GENDER.MALE);
        }
    }

    /// <summary>
    /// Each SwitchToFemale method only passes a fixed model to ChooseBaseModel, which does all the
    /// storing and UI work.
    /// </summary>
    public void SwitchToFemale1()
    {
        ChooseBaseModel(GENDER.FEMALE1);
    }
    public void SwitchToFemale2()
    {
        ChooseBaseModel(GENDER.FEMALE2);
    }
    public void SwitchToFemale3()
    {
        ChooseBaseModel(GENDER.FEMALE3);
    }
    public void SwitchToFemale4()
    {
        ChooseBaseModel(GENDER.FEMALE4);
    }

    /// <summary>
    /// Shows the outfit panel for the active model's group and points that group's messengers at
    /// the active model's outfit mesh; for example, FEMALE3 shows Female001and003OutfitPanel and
    /// targets F3OutfitMesh. The dND argument is not read.
    /// </summary>
    private void UpdateOutfitOptions(DoNotDestroyData dND)
    {
        if( this.m_Gender == GENDER.FEMALE1 || this.m_Gender == GENDER.FEMALE3 )
        {
            Female001and003OutfitPanel.SetActive(true);
            Female002and004OutfitPanel.SetActive(false);            

            // Retargeting happens only when the array has entries and both meshes of the pair are
            // assigned; otherwise the panel is shown but its messengers keep their previous
            // renderer.
            if(Female001and003OutfitMessangers != null && Female001and003OutfitMessangers.Length > 0 && F1OutfitMesh != null && F3OutfitMesh != null)
            {
                foreach(IXTELIXAvatarTypeMessenger outfitMessanger in Female001and003OutfitMessangers)
                {
                    outfitMessanger.meshRenderer = this.m_Gender == GENDER.FEMALE1 ? F1OutfitMesh : F3OutfitMesh;
                }
            }
        }
        else if ( this.m_Gender == GENDER.FEMALE2 || this.m_Gender == GENDER.FEMALE4 )
        {
            Female002and004OutfitPanel.SetActive(true);
            Female001and003OutfitPanel.gameObject.SetActive(false);            

            if(Female002and004OutfitMessangers != null && Female002and004OutfitMessangers.Length > 0 && F2OutfitMesh != null && F4OutfitMesh != null)
            {
                foreach(IXTELIXAvatarTypeMessenger outfitMessanger in Female002and004OutfitMessangers)
                {
                    outfitMessanger.meshRenderer = this.m_Gender == GENDER.FEMALE2 ? F2OutfitMesh : F4OutfitMesh;
                }
            }
        }
        else
        {
            //Male Does not use outfit, or for the first run
            Female002and004OutfitPanel.SetActive(false);
            Female001and003OutfitPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Picks the hair panel for the active model: FEMALE1 and FEMALE2 share one panel whose
    /// messengers are retargeted, FEMALE3 and FEMALE4 each get their own, and MALE hides all three.
    /// The dND argument is not read.
    /// </summary>
    private void UpdateHairOptions(DoNotDestroyData dND)
    {
        if (this.m_Gender == GENDER.FEMALE1 || this.m_Gender == GENDER.FEMALE2)
        {
            //Show Panel for Female 1 and 2
            Female001and002HairPanel.SetActive(true);
            Female003HairPanel.SetActive(false);
            Female004HairPanel.SetActive(false);

            // As with outfits, retargeting needs a non-empty array and both F1HairMesh and
            // F2HairMesh.
            if(Female001and002HairMessangers != null && Female001and002HairMessangers.Length > 0 && F1HairMesh != null && F2HairMesh !=null)
            {
                foreach(IXTELIXAvatarTypeMessenger hairMessanger in Female001and002HairMessangers)
                {
                    hairMessanger.meshRenderer = this.m_Gender == GENDER.FEMALE1 ? F1HairMesh : F2HairMesh;
                }
            }
        }
        else
        {
            if (this.m_Gender == GENDER.FEMALE3)
            {
                //Female 3 hair panel
                Female003HairPanel.SetActive(true);
                Female004HairPanel.SetActive(false);
                Female001and002HairPanel.SetActive(false);
                
            }
            else if ( this.m_Gender == GENDER.FEMALE4 )
            {
                //Female 4 Hair Panel
                Female004HairPanel.SetActive(true);
                Female003HairPanel.SetActive(false);
                Female001and002HairPanel.SetActive(false);
                
            }
            else
            {
                Female003HairPanel.SetActive(false);
                Female004HairPanel.SetActive(false);
                Female001and002HairPanel.SetActive(false);
            }
        }
    }

    
    /// <summary>
    /// Applies and records every texture choice for the active model. For each part the key is
    /// either the stored PlayerPrefs string or the model's default sprite name. That key is written
    /// back to PlayerPrefs, copied onto DoNotDestroyData and used as the Resources path for the
    /// mesh texture. The four female models share one set of female keys.
    /// </summary>
    private void UpdateSkinAndPlayerPrefs(DoNotDestroyData dND)
    {
        // Non-zero means one of the four female models; zero is MALE, handled in the else branch.
        if( (int)m_Gender != 0 )
        {
            // With no skin options assigned, nothing in the female switch runs, but
            // CorrectCurrentSelections still refreshes the previews from whatever is already
            // stored.
            if(this.FemaleSkinOptions != null && this.FemaleSkinOptions.Length > 0)
            {
                switch(this.m_Gender)
                {
                    case GENDER.FEMALE1:
                    // Example: right after Start restored a saved FEMALE1, usePlayerPrefs is true,
                    // so the stored skin key is read and written back unchanged. After a later
                    // SwitchToFemale1 the flag is false, so defaultF1Skin.name replaces the stored
                    // key.
                    string femaleSkinColorKey = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleSkinColorPrefKey) : defaultF1Skin.name;
                    PlayerPrefs.SetString(dND.FemaleSkinColorPrefKey, femaleSkinColorKey);
                    dND.FemaleSkinColor = femaleSkinColorKey;
                    // Resources.Load returns null when nothing is found at the key, and the
                    // as-cast keeps it null, so an unknown key leaves this mesh without a main
                    // texture.
                    F1SkinMesh.material.mainTexture = Resources.Load(femaleSkinColorKey) as Texture;

                    //set Hair prefs
                    string femaleHairKey = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleHairStylePrefKey) : defaultF1Hair.name;
                    PlayerPrefs.SetString(dND.FemaleHairStylePrefKey, femaleHairKey);
                    dND.FemaleHairStyle = femaleHairKey;
                    F1HairMesh.material.mainTexture = Resources.Load(femaleHairKey) as Texture;

                    //Set Eyes prefs
                    string femaleEyeColorKey = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleEyeColorPrefKey) : defaultF1Eyes.name;
                    PlayerPrefs.SetString(dND.FemaleEyeColorPrefKey, femaleEyeColorKey);
                    dND.FemaleEyeColor = femaleEyeColorKey;
                    F1EyeMesh.material.mainTexture = Resources.Load(femaleEyeColorKey) as Texture;

                    //Set Shoe pref
                    string femaleShoeColorKey = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleShoeColorPrefKey) : defaultF1Shoes.name;
                    PlayerPrefs.SetString(dND.FemaleShoeColorPrefKey, femaleShoeColorKey);
                    dND.FemaleShoeColor = femaleShoeColorKey;
                    F1ShoeMesh.material.mainTexture = Resources.Load(femaleShoeColorKey) as Texture;

                    //Set Outfit Pref
                    string outfitKey = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleOutfitPrefKey) : defaultF1Outfit.name;
                    PlayerPrefs.SetString(dND.FemaleOutfitPrefKey, outfitKey);
                    dND.FemaleOutfit = outfitKey;
                    F1OutfitMesh.material.mainTexture = Resources.Load(outfitKey) as Texture;
                
                    //Set Textures                    
                    if(null != Female001SkinTextures && Female001SkinTextures.Length == FemaleSkinOptions.Length)
                    {
                        // The skin swatches are updated only when this model's texture array
                        // matches FemaleSkinOptions in length; otherwise they keep the previous
                        // model's sprites and mesh target.
                        for(int i = 0; i < Female001SkinTextures.Length; i++)
                        {
                            // An option without an Image still gets its messenger retargeted, and
                            // one without a messenger still gets its sprite.
                            Image skinOptionImage = FemaleSkinOptions[i].GetComponent<Image>();
                            int skinOptionImageNumber = i + 1;
                            if(null != skinOptionImage)
                            {
                                skinOptionImage.sprite = Female001SkinTextures[i];
                                Debug.Log("Setting Female Skin Texture " + skinOptionImageNumber + " to " + this.Female001SkinTextures[i].name);
                            }                            
                            IXTELIXAvatarTypeMessenger skinMessageTarget = FemaleSkinOptions[i].GetComponent<IXTELIXAvatarTypeMessenger>();
                            if(null != skinMessageTarget)
                            {
                                skinMessageTarget.meshRenderer = this.F1SkinMesh;
                                Debug.Log("Setting Female Skin Mesh " + skinOptionImageNumber + " to " +  this.F1SkinMesh.name);
                            }
                        }
                    }                    
                    break;

                    // FEMALE2, FEMALE3 and FEMALE4 below repeat the FEMALE1 steps with their own
                    // meshes, default sprites and skin texture arrays but the same female
                    // PlayerPrefs keys.
                    case GENDER.FEMALE2:
                    string femaleSkinColorKey2 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleSkinColorPrefKey) : defaultF2Skin.name;
                    PlayerPrefs.SetString(dND.FemaleSkinColorPrefKey, femaleSkinColorKey2);
                    dND.FemaleSkinColor = femaleSkinColorKey2;
                    F2SkinMesh.material.mainTexture = Resources.Load(femaleSkinColorKey2) as Texture;

                    //set Hair prefs
                    string femaleHairKey2 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleHairStylePrefKey) : defaultF2Hair.name;
                    PlayerPrefs.SetString(dND.FemaleHairStylePrefKey, femaleHairKey2);
                    dND.FemaleHairStyle = femaleHairKey2;
                    F2HairMesh.material.mainTexture = Resources.Load(femaleHairKey2) as Texture;

                    //Set Eyes prefs
                    string femaleEyeColorKey2 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleEyeColorPrefKey) : defaultF2Eyes.name;
                    PlayerPrefs.SetString(dND.FemaleEyeColorPrefKey, femaleEyeColorKey2);
                    dND.FemaleEyeColor = femaleEyeColorKey2;
                    F2EyeMesh.material.mainTexture = Resources.Load(femaleEyeColorKey2) as Texture;

                    //Set Shoe pref
                    string femaleShoeColorKey2 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleShoeColorPrefKey) : defaultF2Shoes.name;
                    PlayerPrefs.SetString(dND.FemaleShoeColorPrefKey, femaleShoeColorKey2);
                    dND.FemaleShoeColor = femaleShoeColorKey2;
                    F2ShoeMesh.material.mainTexture = Resources.Load(femaleShoeColorKey2) as Texture;

                    //Set Outfit Pref
                    string outfitKey2 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleOutfitPrefKey) : defaultF2Outfit.name;
                    PlayerPrefs.SetString(dND.FemaleOutfitPrefKey, outfitKey2);
                    dND.FemaleOutfit = outfitKey2;
                    F2OutfitMesh.material.mainTexture = Resources.Load(outfitKey2) as Texture;

                    //Set Textures
                    if(null != Female002SkinTextures && Female002SkinTextures.Length == FemaleSkinOptions.Length)
                    {
                        for(int i = 0; i < Female002SkinTextures.Length; i++)
                        {
                            Image skinOptionImage = FemaleSkinOptions[i].GetComponent<Image>();
                            int skinOptionImageNumber = i + 1;
                            if(null != skinOptionImage)
                            {
                                skinOptionImage.sprite = Female002SkinTextures[i];
                                Debug.Log("Setting Female Skin Texture " + skinOptionImageNumber + " to " + this.Female002SkinTextures[i].name);
                            }                            
                            IXTELIXAvatarTypeMessenger skinMessageTarget = FemaleSkinOptions[i].GetComponent<IXTELIXAvatarTypeMessenger>();
                            if(null != skinMessageTarget)
                            {
                                skinMessageTarget.meshRenderer = this.F2SkinMesh;
                                Debug.Log("Setting Female Skin Mesh " + skinOptionImageNumber + " to " +  this.F2SkinMesh.name);
                            }
                        }
                    }
                    break;            


                    case GENDER.FEMALE3:
                    string femaleSkinColorKey3 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleSkinColorPrefKey) : defaultF3Skin.name;
                    PlayerPrefs.SetString(dND.FemaleSkinColorPrefKey, femaleSkinColorKey3);
                    dND.FemaleSkinColor = femaleSkinColorKey3;
                    F3SkinMesh.material.mainTexture = Resources.Load(femaleSkinColorKey3) as Texture;

                    //set Hair prefs
                    string femaleHairKey3 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleHairStylePrefKey) : defaultF3Hair.name;
                    PlayerPrefs.SetString(dND.FemaleHairStylePrefKey, femaleHairKey3);
                    dND.FemaleHairStyle = femaleHairKey3;
                    F3HairMesh.material.mainTexture = Resources.Load(femaleHairKey3) as Texture;

                    //Set Eyes prefs
                    string femaleEyeColorKey3 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleEyeColorPrefKey) : defaultF3Eyes.name;
                    PlayerPrefs.SetString(dND.FemaleEyeColorPrefKey, femaleEyeColorKey3);
                    dND.FemaleEyeColor = femaleEyeColorKey3;
                    F3EyeMesh.material.mainTexture = Resources.Load(femaleEyeColorKey3) as Texture;

                    //Set Shoe pref
                    string femaleShoeColorKey3 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleShoeColorPrefKey) : defaultF3Shoes.name;
                    PlayerPrefs.SetString(dND.FemaleShoeColorPrefKey, femaleShoeColorKey3);
                    dND.FemaleShoeColor = femaleShoeColorKey3;
                    F3ShoeMesh.material.mainTexture = Resources.Load(femaleShoeColorKey3) as Texture;

                    //Set Outfit Pref
                    string outfitKey3 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleOutfitPrefKey) : defaultF3Outfit.name;
                    PlayerPrefs.SetString(dND.FemaleOutfitPrefKey, outfitKey3);
                    dND.FemaleOutfit = outfitKey3;
                    F3OutfitMesh.material.mainTexture = Resources.Load(outfitKey3) as Texture;

                    //Set Textures
                    if(null != Female003SkinTextures && Female003SkinTextures.Length == FemaleSkinOptions.Length)
                    {
                        for(int i = 0; i < Female003SkinTextures.Length; i++)
                        {
                            Image skinOptionImage = FemaleSkinOptions[i].GetComponent<Image>();
                            int skinOptionImageNumber = i + 1;
                            if(null != skinOptionImage)
                            {
                                skinOptionImage.sprite = Female003SkinTextures[i];
                                Debug.Log("Setting Female Skin Texture " + skinOptionImageNumber + " to " + this.Female003SkinTextures[i].name);
                            }                            
                            IXTELIXAvatarTypeMessenger skinMessageTarget = FemaleSkinOptions[i].GetComponent<IXTELIXAvatarTypeMessenger>();
                            if(null != skinMessageTarget)
                            {
                                skinMessageTarget.meshRenderer = this.F3SkinMesh;
                                Debug.Log("Setting Female Skin Mesh " + skinOptionImageNumber + " to " +  this.F3SkinMesh.name);
                            }
                        }
                    }
                    break;

                    case GENDER.FEMALE4:
                    string femaleSkinColorKey4 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleSkinColorPrefKey) : defaultF4Skin.name;
                    PlayerPrefs.SetString(dND.FemaleSkinColorPrefKey, femaleSkinColorKey4);
                    dND.FemaleSkinColor = femaleSkinColorKey4;
                    F4SkinMesh.material.mainTexture = Resources.Load(femaleSkinColorKey4) as Texture;

                    //set Hair prefs
                    string femaleHairKey4 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleHairStylePrefKey) : defaultF4Hair.name;
                    PlayerPrefs.SetString(dND.FemaleHairStylePrefKey, femaleHairKey4);
                    dND.FemaleHairStyle = femaleHairKey4;
                    F4HairMesh.material.mainTexture = Resources.Load(femaleHairKey4) as Texture;

                    //Set Eyes prefs
                    string femaleEyeColorKey4 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleEyeColorPrefKey) : defaultF4Eyes.name;
                    PlayerPrefs.SetString(dND.FemaleEyeColorPrefKey, femaleEyeColorKey4);
                    dND.FemaleEyeColor = femaleEyeColorKey4;
                    F4EyeMesh.material.mainTexture = Resources.Load(femaleEyeColorKey4) as Texture;

                    //Set Shoe pref
                    string femaleShoeColorKey4 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleShoeColorPrefKey) : defaultF4Shoes.name;
                    PlayerPrefs.SetString(dND.FemaleShoeColorPrefKey, femaleShoeColorKey4);
                    dND.FemaleShoeColor = femaleShoeColorKey4;
                    F4ShoeMesh.material.mainTexture = Resources.Load(femaleShoeColorKey4) as Texture;

                    //Set Outfit Pref
                    string outfitKey4 = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.FemaleOutfitPrefKey) : defaultF4Outfit.name;
                    PlayerPrefs.SetString(dND.FemaleOutfitPrefKey, outfitKey4);
                    dND.FemaleOutfit = outfitKey4;
                    F4OutfitMesh.material.mainTexture = Resources.Load(outfitKey4) as Texture;

                    //Set Textures
                    if(null != Female004SkinTextures && Female004SkinTextures.Length == FemaleSkinOptions.Length)
                    {
                        for(int i = 0; i < Female004SkinTextures.Length; i++)
                        {
                            Image skinOptionImage = FemaleSkinOptions[i].GetComponent<Image>();
                            int skinOptionImageNumber = i + 1;
                            if(null != skinOptionImage)
                            {
                                skinOptionImage.sprite = Female004SkinTextures[i];
                                Debug.Log("Setting Female 4 Skin Texture " + skinOptionImageNumber + " to " + this.Female004SkinTextures[i].name);
                            }                            
                            IXTELIXAvatarTypeMessenger skinMessageTarget = FemaleSkinOptions[i].GetComponent<IXTELIXAvatarTypeMessenger>();
                            if(null != skinMessageTarget)
                            {
                                skinMessageTarget.meshRenderer = this.F4SkinMesh;
                                Debug.Log("Setting Female 4 Skin Mesh " + skinOptionImageNumber + " to " +  this.F4SkinMesh.name);
                            }
                        }
                    }
                    break;
                }
            }                        
            // Runs after the switch so the preview images are rebuilt from the keys just written.
            CorrectCurrentSelections();
        }
        else
        {
            //Male has no female hair or outfit panels
            Female001and002HairPanel.SetActive(false);
            Female003HairPanel.SetActive(false);
            Female004HairPanel.SetActive(false);            
            Female001and003OutfitPanel.SetActive(false);
            Female002and004OutfitPanel.SetActive(false);            

            //Male Skin
            string maleSkinColorKey = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.SkinColorPrefKey) : defaultMaleSkin.name;
            PlayerPrefs.SetString(dND.SkinColorPrefKey, maleSkinColorKey);
            dND.SkinColor = maleSkinColorKey;
            
            MaleSkinMesh.material.mainTexture = Resources.Load(maleSkinColorKey) as Texture;

            //Male Shirt
            string maleShirtKey = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.ShirtColorPrefKey) : defaultMaleShirt.name;
            PlayerPrefs.SetString(dND.ShirtColorPrefKey, maleShirtKey);
            dND.ShirtColor = maleShirtKey;
            MaleShirtMesh.material.mainTexture = Resources.Load(maleShirtKey) as Texture;

            //Male Shoe Pref
            string maleShoeKey = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.ShoesColorPrefKey) : defaultMaleShoes.name;
            PlayerPrefs.SetString(dND.ShoesColorPrefKey, maleShoeKey);
            dND.ShoesColor = maleShoeKey;
            MaleShoeMesh.material.mainTexture = Resources.Load(maleShoeKey) as Texture;

            //Pants
            string malePantsKey = this.usePlayerPrefs ? PlayerPrefs.GetString(dND.PantsColorPrefKey) : defaultMalePants.name;
            PlayerPrefs.SetString(dND.PantsColorPrefKey, malePantsKey);
            dND.PantsColor = malePantsKey;
            MalePantMesh.material.mainTexture = Resources.Load(malePantsKey) as Texture;
        }
        // Cleared after one pass whichever branch ran, so only the first application after Start
        // can restore stored keys.
        usePlayerPrefs = false;
    }

    /// <summary>
    /// Points the first three eye messengers at the active model's eye mesh. MALE and any unnamed
    /// value fall into the default shared with FEMALE1, so they target F1EyeMesh.
    /// </summary>
    private void UpdateEyeOptions(DoNotDestroyData dND)
    {
        switch(this.m_Gender)
        {
            case GENDER.FEMALE4:
                femaleEyeMessangers[0].meshRenderer = this.F4EyeMesh;
                femaleEyeMessangers[1].meshRenderer = this.F4EyeMesh;
                femaleEyeMessangers[2].meshRenderer = this.F4EyeMesh;
            break;

            case GENDER.FEMALE3:
                femaleEyeMessangers[0].meshRenderer = this.F3EyeMesh;
                femaleEyeMessangers[1].meshRenderer = this.F3EyeMesh;
                femaleEyeMessangers[2].meshRenderer = this.F3EyeMesh;
            break;
            
            case GENDER.FEMALE2:
                femaleEyeMessangers[0].meshRenderer = this.F2EyeMesh;
                femaleEyeMessangers[1].meshRenderer = this.F2EyeMesh;
                femaleEyeMessangers[2].meshRenderer = this.F2EyeMesh;
            break;

            default:
            case GENDER.FEMALE1:
                femaleEyeMessangers[0].meshRenderer = this.F1EyeMesh;
                femaleEyeMessangers[1].meshRenderer = this.F1EyeMesh;
                femaleEyeMessangers[2].meshRenderer = this.F1EyeMesh;
            break;
        }
    }

    /// <summary>
    /// Same pattern for the five shoe messengers, with MALE also defaulting to the F1 shoe mesh.
    /// </summary>
    private void UpdateShoeOptions(DoNotDestroyData dND)
    {
        switch(this.m_Gender)
        {
            case GENDER.FEMALE4:
                femaleShoeMessangers[0].meshRenderer = this.F4ShoeMesh;
                femaleShoeMessangers[1].meshRenderer = this.F4ShoeMesh;
                femaleShoeMessangers[2].meshRenderer = this.F4ShoeMesh;
                femaleShoeMessangers[3].meshRenderer = this.F4ShoeMesh;
                femaleShoeMessangers[4].meshRenderer = this.F4ShoeMesh;
            break;

            case GENDER.FEMALE3:
                femaleShoeMessangers[0].meshRenderer = this.F3ShoeMesh;
                femaleShoeMessangers[1].meshRenderer = this.F3ShoeMesh;
                femaleShoeMessangers[2].meshRenderer = this.F3ShoeMesh;
                femaleShoeMessangers[3].meshRenderer = this.F3ShoeMesh;
                femaleShoeMessangers[4].meshRenderer = this.F3ShoeMesh;
            break;

            case GENDER.FEMALE2:
                femaleShoeMessangers[0].meshRenderer = this.F2ShoeMesh;
                femaleShoeMessangers[1].meshRenderer = this.F2ShoeMesh;
                femaleShoeMessangers[2].meshRenderer = this.F2ShoeMesh;
                femaleShoeMessangers[3].meshRenderer = this.F2ShoeMesh;
                femaleShoeMessangers[4].meshRenderer = this.F2ShoeMesh;
            break;

            default:
            case GENDER.FEMALE1:
                femaleShoeMessangers[0].meshRenderer = this.F1ShoeMesh;
                femaleShoeMessangers[1].meshRenderer = this.F1ShoeMesh;
                femaleShoeMessangers[2].meshRenderer = this.F1ShoeMesh;
                femaleShoeMessangers[3].meshRenderer = this.F1ShoeMesh;
                femaleShoeMessangers[4].meshRenderer = this.F1ShoeMesh;
            break;
        }
    }

    /// <summary>
    /// Single entry point for a model change. It stores the choice, clears the preview sprites and
    /// saves the gender, then runs the UI, shoe, eye, outfit, hair and skin steps in that order.
    /// </summary>
    public void ChooseBaseModel(GENDER genderIn)
    {
        this.m_Gender = genderIn;
        // Nulling every preview makes SpriteMismatch report a mismatch for each of them, so
        // CorrectCurrentSelections reloads the previews for the new model instead of keeping the
        // old model's; previews of other groups stay empty.
        this.currentShoes.sprite = null;
        this.currentSkin.sprite = null;
        this.currentEyes.sprite = null;
        this.currentHair001and002.sprite = null;
        this.currentHair003.sprite = null;
        this.currentHair004.sprite = null;
        this.currentOutfit001and003.sprite = null;
        this.currentOutfit002and004.sprite = null;

        // DoNotDestroyData must exist; dND is passed to each step, though only the skin step reads
        // it.
        DoNotDestroyData dND = IXTELIXSingleton<DoNotDestroyData>.Instance;
        dND.Gender = (int)this.m_Gender;
        //Gender Pref Key
        PlayerPrefs.SetInt(dND.GenderPrefKey, dND.Gender);        

        // The skin step runs last; it writes the PlayerPrefs keys that CorrectCurrentSelections
        // reads at its end and then clears usePlayerPrefs.
        UpdateAvatarUI();  
        UpdateShoeOptions(dND);
        UpdateEyeOptions(dND);
        UpdateOutfitOptions(dND);
        UpdateHairOptions(dND);
        UpdateSkinAndPlayerPrefs(dND);
    }

    /// <summary>
    /// Tints the model buttons: with FEMALE3 selected, Female3ButtonImage is green and the other
    /// three white; with MALE, all four are white.
    /// </summary>
    private void UpdateFemaleModelButtons()
    {
        if( null != Female1ButtonImage )
        {
            Female1ButtonImage.color = m_Gender == GENDER.FEMALE1 ? Color.green : Color.white;
        }
        if(null != Female2ButtonImage)
        {
            Female2ButtonImage.color = m_Gender == GENDER.FEMALE2 ? Color.green : Color.white;
        }
        if(null != Female3ButtonImage)
        {
            Female3ButtonImage.color = m_Gender == GENDER.FEMALE3 ? Color.green : Color.white;
        }
        if(null != Female4ButtonImage)
        {
            Female4ButtonImage.color = m_Gender == GENDER.FEMALE4 ? Color.green : Color.white;
        }
    }

    /// <summary>
    /// Activates MaleAvatar for MALE; for a female model it hides MaleAvatar and activates only the
    /// female model object whose number matches.
    /// </summary>
    private void UpdateFemaleModelVisibility()
    {
        if( (int)m_Gender == 0 )
        {
            if(null != MaleAvatar)
            {
                MaleAvatar.SetActive(true);
            }
            if(null != Female1Model)
            {
                Female1Model.SetActive(false);
            }
            if(null != Female2Model)
            {
                Female2Model.SetActive(false);
            }
            if(null != Female3Model)
            {
                Female3Model.SetActive(false);
            }
            if(null != Female4Model)
            {
                Female4Model.SetActive(false);
            }
        }
        else
        {
            if(null != MaleAvatar)
            {
                MaleAvatar.SetActive(false);
            }
            if(null != Female1Model)
            {
                Female1Model.SetActive(m_Gender == GENDER.FEMALE1);
            }
            if(null != Female2Model)
            {
                Female2Model.SetActive(m_Gender == GENDER.FEMALE2);
            }
            if(null != Female3Model)
            {
                Female3Model.SetActive(m_Gender == GENDER.FEMALE3);
            }
            if(null != Female4Model)
            {
                Female4Model.SetActive(m_Gender == GENDER.FEMALE4);
            }
        }
    }

    private void FixedUpdate()
    {
        
    }

    private void LateUpdate()
    {
        
    }

    /// <summary>
    /// Rebuilds the preview images from the stored female keys, loading a Sprite at each key's
    /// Resources path only when SpriteMismatch reports that the shown sprite differs. Skin, shoes
    /// and eyes always use the shared previews; hair and outfit update only the preview for the
    /// active model's group.
    /// </summary>
    private void CorrectCurrentSelections()
    {
        DoNotDestroyData dND = IXTELIXSingleton<DoNotDestroyData>.Instance;
        // Reads PlayerPrefs rather than DoNotDestroyData, so it depends on
        // UpdateSkinAndPlayerPrefs having written the keys first.
        string femaleSkinTexturePath = PlayerPrefs.GetString(dND.FemaleSkinColorPrefKey);
        if(SpriteMismatch(currentSkin.sprite, femaleSkinTexturePath))
        {
            currentSkin.sprite = UnityEngine.Resources.Load<Sprite>(femaleSkinTexturePath);
        }

        string femaleShoeTexturePath = PlayerPrefs.GetString(dND.FemaleShoeColorPrefKey);
        if(SpriteMismatch(currentShoes.sprite, femaleShoeTexturePath))
        {
            currentShoes.sprite = UnityEngine.Resources.Load<Sprite>(femaleShoeTexturePath);
        }

        string femaleEyeTexturePath = PlayerPrefs.GetString(dND.FemaleEyeColorPrefKey);
        if(SpriteMismatch(currentEyes.sprite, femaleEyeTexturePath))
        {
            currentEyes.sprite = UnityEngine.Resources.Load<Sprite>(femaleEyeTexturePath);
        }

        // Hair uses the same stored key for every female model, but the preview it fills depends
        // on the group: FEMALE1 and FEMALE2 share one, and FEMALE3 and FEMALE4 each have their
        // own.
        if(this.m_Gender == GENDER.FEMALE1 || this.m_Gender == GENDER.FEMALE2)
        {
            string femaleHair001_002Path = PlayerPrefs.GetString(dND.FemaleHairStylePrefKey);
            if(SpriteMismatch(currentHair001and002.sprite, femaleHair001_002Path))
            {
                currentHair001and002.sprite = UnityEngine.Resources.Load<Sprite>(femaleHair001_002Path);
            }
        }
        else if(this.m_Gender == GENDER.FEMALE3)
        {
            string femaleHair3Path = PlayerPrefs.GetString(dND.FemaleHairStylePrefKey);
            if(SpriteMismatch(currentHair003.sprite, femaleHair3Path))
            {
                currentHair003.sprite = UnityEngine.Resources.Load<Sprite>(femaleHair3Path);
            }
        }
        else if(this.m_Gender == GENDER.FEMALE4)
        {
            string femaleHair4Path = PlayerPrefs.GetString(dND.FemaleHairStylePrefKey);            
            if(SpriteMismatch(currentHair004.sprite, femaleHair4Path))
            {
                currentHair004.sprite = UnityEngine.Resources.Load<Sprite>(femaleHair4Path);
            }
        }

        // The outfit key is also shared; FEMALE1 and FEMALE3 fill one preview, FEMALE2 and FEMALE4
        // the other.
        string femaleOutfitPath = PlayerPrefs.GetString(dND.FemaleOutfitPrefKey);
        if( this.m_Gender == GENDER.FEMALE1 || this.m_Gender == GENDER.FEMALE3 )
        {
            if(SpriteMismatch(currentOutfit001and003.sprite, femaleOutfitPath))
            {
                currentOutfit001and003.sprite = UnityEngine.Resources.Load<Sprite>(femaleOutfitPath);
            }
        }
        else if( this.m_Gender == GENDER.FEMALE2 || this.m_Gender == GENDER.FEMALE4)
        {
            if(SpriteMismatch(currentOutfit002and004.sprite, femaleOutfitPath))
            {
                currentOutfit002and004.sprite = UnityEngine.Resources.Load<Sprite>(femaleOutfitPath);
            }
        }

        //Update Panels
        if( (int)m_Gender == 0 )
        {
            Female001and002HairPanel.SetActive(false);
            Female001and003OutfitPanel.SetActive(false);
            Female002and004OutfitPanel.SetActive(false);
            Female001and002HairPanel.SetActive(false);
            if( null != FemalePanels)
            {
                for(int i = 0; i < FemalePanels.Length; i++)
                {
                    FemalePanels[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// True when no sprite is shown or the shown sprite's name differs from the key. A sprite whose
    /// name equals the stored key returns false and is kept, while a null sprite always returns
    /// true.
    /// </summary>
    private bool SpriteMismatch(Sprite spIn, string prefKey)
    {
        return (null == spIn || spIn.name != prefKey);
    }
}
