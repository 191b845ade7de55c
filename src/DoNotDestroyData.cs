/*
 * Holds the player's profile and avatar choices, a list of user records and a link to the input
 * controller, and keeps them alive across scene loads. Start restores every value whose
 * PlayerPrefs key exists and leaves the property initializers as defaults otherwise. Each Set
 * method writes the property and its key together, so memory and storage stay in step. Several
 * setters route by Gender: 0 writes the male field and key, and any other value writes the female
 * one. The cardboard and landscape methods forward to gIC only when it is assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoNotDestroyData : IXTELIXSingleton<DoNotDestroyData>
{
    /// <summary>
    /// The current user, set by SaveUserInfo or lazily created by GetCurrentUserInfo.
    /// </summary>
    private CredentialsChecker.UserInfo userInfo;
    public string CompanyID { get; set; } = "";
    public string RoomName { get; set; } = "";

    public string NameTag { get; set; } = "Username";
    /// <summary>
    /// The key strings are public fields, so Start and the setters read and write under whatever
    /// value they hold. Changing one makes values saved under the old key invisible.
    /// </summary>
    public string NameTagPrefKey = "NameTagPrefKey";

    public string CompanyNameTag { get; set; } = "";
    public string CompanyNameTagPrefKey = "CompanyNameTagPrefKey";

    /// <summary>
    /// Defaults to 0, which the setters treat as the male branch until a saved gender is loaded.
    /// </summary>
    public int Gender { get; set; }
    public string GenderPrefKey = "GenderPrefKey";

    public string UserEmail { get; set; } = "";
    public string UserEmailPrefKey = "UserEmailPrefKey";

    public string ShirtColor { get; set; } = "Shirt_Striped_Blue";
    public string ShirtColorPrefKey = "ShirtColorPrefKey";

    public string PantsColor { get; set; } = "Jeans_Blue";
    public string PantsColorPrefKey = "PantsColorPrefKey";

    public string SkinColor { get; set; } = "Skin_Type1";

    public string SkinColorPrefKey = "SkinColorPrefKey";

    public string ShoesColor { get; set; } = "Shoes_Black";
    public string ShoesColorPrefKey = "ShoesColorPrefKey";

    public string HairColor { get; set; } = "";
    public string HairColorPrefKey = "HairColorPrefKey";


    //Female Attributes
    public string FemaleEyeColor { get; set; } = "blue_eye";
    public string FemaleEyeColorPrefKey = "FemaleEyeColorPrefKey";

    public string FemaleHairStyle { get; set; } = "braid_black";
    public string FemaleHairStylePrefKey = "FemaleHairStylePrefKey";

    public string FemaleSkinColor { get; set; } = "female001_skin_type1";
    public string FemaleSkinColorPrefKey = "FemaleSkinColorPrefKey";

    public string FemaleShoeColor { get; set; } = "flatshoes_basictex2";
    public string FemaleShoeColorPrefKey = "FemaleShoeColorPrefKey";

    public string FemaleOutfit { get; set; } = "blouseskirt_pattern_greytan";
    public string FemaleOutfitPrefKey = "FemaleOutfitPrefKey";

    /// <summary>
    /// Static, so every instance shares it. It stays null until the first non-null SaveUserInfo
    /// call.
    /// </summary>
    private static List<CredentialsChecker.UserInfo> allUserInfo;

    public GlobalInputController gIC;

    public int playerID;
    // Use this for initialization
    void Start()
    {
        // Marks this object to survive scene changes. Because this runs in Start rather than
        // Awake, the object must stay alive until its first frame.
        DontDestroyOnLoad(this.gameObject);
        //if user has saved settings, then load in new settings
        if (PlayerPrefs.HasKey(NameTagPrefKey))
            NameTag = PlayerPrefs.GetString(NameTagPrefKey);
        if (PlayerPrefs.HasKey(CompanyNameTagPrefKey))
            CompanyNameTag = PlayerPrefs.GetString(CompanyNameTagPrefKey);
        if (PlayerPrefs.HasKey(UserEmailPrefKey))
            UserEmail = PlayerPrefs.GetString(UserEmailPrefKey);
        if (PlayerPrefs.HasKey(GenderPrefKey))
            Gender = PlayerPrefs.GetInt(GenderPrefKey);
        if (PlayerPrefs.HasKey(SkinColorPrefKey))
            SkinColor = PlayerPrefs.GetString(SkinColorPrefKey);
        if (PlayerPrefs.HasKey(ShirtColorPrefKey))
            ShirtColor = PlayerPrefs.GetString(ShirtColorPrefKey);
        if (PlayerPrefs.HasKey(PantsColorPrefKey))
            PantsColor = PlayerPrefs.GetString(PantsColorPrefKey);
        if (PlayerPrefs.HasKey(ShoesColorPrefKey))
            ShoesColor = PlayerPrefs.GetString(ShoesColorPrefKey);
        if (PlayerPrefs.HasKey(HairColorPrefKey))
            HairColor = PlayerPrefs.GetString(HairColorPrefKey);

        if (PlayerPrefs.HasKey(FemaleEyeColorPrefKey))
            FemaleEyeColor = PlayerPrefs.GetString(FemaleEyeColorPrefKey);
        if (PlayerPrefs.HasKey(FemaleHairStylePrefKey))
            FemaleHairStyle = PlayerPrefs.GetString(FemaleHairStylePrefKey);
        if (PlayerPrefs.HasKey(FemaleSkinColorPrefKey))
            FemaleSkinColor = PlayerPrefs.GetString(FemaleSkinColorPrefKey);
        if (PlayerPrefs.HasKey(FemaleShoeColorPrefKey))
            FemaleShoeColor = PlayerPrefs.GetString(FemaleShoeColorPrefKey);
        if (PlayerPrefs.HasKey(FemaleOutfitPrefKey))
            FemaleOutfit = PlayerPrefs.GetString(FemaleOutfitPrefKey);
    }

    private void SetNameTag(string _name)
    {
        NameTag = _name;
        PlayerPrefs.SetString(NameTagPrefKey, NameTag);
    }

    private void SetCompanyNameTag(string _name)
    {
        CompanyNameTag = _name;
        PlayerPrefs.SetString(CompanyNameTagPrefKey, CompanyNameTag);
    }

    private void SetGender(int _gender)
    {
        Gender = _gender;
        PlayerPrefs.SetInt(GenderPrefKey, Gender);
    }

    private void SetShirtColor(string _color)
    {
        ShirtColor = _color;
        PlayerPrefs.SetString(ShirtColorPrefKey, ShirtColor);
    }

    /// <summary>
    /// For example, with Gender 1 and "x", FemaleOutfit becomes "x" and is stored under
    /// FemaleOutfitPrefKey, while PantsColor is left untouched.
    /// </summary>
    private void SetPantsColor(string _color)
    {
        string outfitColorPrefKey = "";
        //if male, set the pants color
        if (Gender == 0)
        {
            PantsColor = _color;
            outfitColorPrefKey = PantsColorPrefKey;
        }
        //if female, set the skirt color
        else
        {
            FemaleOutfit = _color;
            outfitColorPrefKey = FemaleOutfitPrefKey;
        }
        // Saves under whichever key the gender branch chose, so only one of the two stored outfits
        // changes per call.
        PlayerPrefs.SetString(outfitColorPrefKey, _color);
    }

    private void SetShoesColor(string _color)
    {
        string shoesColorPrefKey = "";
        if (Gender == 0)
        {
            ShoesColor = _color;
            shoesColorPrefKey = ShoesColorPrefKey;
        }
        else
        {
            FemaleShoeColor = _color;
            shoesColorPrefKey = FemaleShoeColorPrefKey;
        }
        PlayerPrefs.SetString(shoesColorPrefKey, _color);
    }

    private void SetUserEmail(string _email)
    {
        UserEmail = _email;
        PlayerPrefs.SetString(UserEmailPrefKey, UserEmail);
    }

    private void SetSkinColor(string _color)
    {
        string skinColorPrefKey = "";
        //if male, set the male skin color
        if (Gender == 0)
        {
            SkinColor = _color;
            skinColorPrefKey = SkinColorPrefKey;
        }
        //if female, set female skin color
        else
        {
            FemaleSkinColor = _color;
            skinColorPrefKey = FemaleSkinColorPrefKey;
        }
        
        PlayerPrefs.SetString(skinColorPrefKey, _color);
    }

    /// <summary>
    /// In the female branch the value goes to the hair style field and key rather than a hair
    /// colour.
    /// </summary>
    private void SetHairColor(string _color)
    {
        string hairColorPrefKey = "";
        //if male, set male hair color
        if (Gender == 0)
        {
            HairColor = _color;
            hairColorPrefKey = HairColorPrefKey;
        }
        //if female, set female hair style
        else
        {
            FemaleHairStyle = _color;
            hairColorPrefKey = FemaleHairStylePrefKey;
        }
        PlayerPrefs.SetString(hairColorPrefKey, _color);
    }

    /// <summary>
    /// Only the female eye field exists, so this ignores Gender.
    /// </summary>
    private void SetEyeColor(string _color)
    {
        FemaleEyeColor = _color;
        PlayerPrefs.SetString(FemaleEyeColorPrefKey, FemaleEyeColor);
    }

    /// <summary>
    /// GetKey reports true on every frame the key is held, not just the frame it is pressed.
    /// </summary>
    public bool IsExecutiveKeyDown()
    {
        if (Input.GetKey(KeyCode.LeftControl))
        {
            return true;
        }
        return false;
    }

    public bool IsExecutiveKeyDown2()
    {
        if (Input.GetKey(KeyCode.LeftShift))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A null argument changes nothing. Every other call both replaces the current user and appends
    /// to the shared list, even when the same object is saved again.
    /// </summary>
    public void SaveUserInfo(CredentialsChecker.UserInfo uInfoIn)
    {
        if (uInfoIn != null)
        {
            userInfo = uInfoIn;
            if (allUserInfo == null)
            {
                allUserInfo = new List<CredentialsChecker.UserInfo>();
            }
            if (allUserInfo != null)
            {
                allUserInfo.Add(uInfoIn);
            }
        }
    }

    /// <summary>
    /// With no saved user, this creates one with UserID 9 and stores it, so later calls return that
    /// same object until SaveUserInfo replaces it.
    /// </summary>
    public CredentialsChecker.UserInfo GetCurrentUserInfo()
    {
        if (userInfo == null)
        {
            userInfo = new CredentialsChecker.UserInfo();
            userInfo.UserID = 9;
        }

        return userInfo;
    }

    /// <summary>
    /// Returns the shared list itself rather than a copy, and returns null if no user has been
    /// saved yet.
    /// </summary>
    public List<CredentialsChecker.UserInfo> GetAllUsers()
    {
        return allUserInfo;
    }

    public void SwitchToCardboard()
    {
        if (null != gIC)
        {
            gIC.SwitchToCardboard();
        }
    }

    public void SwitchToLandscape()
    {
        if (null != gIC)
        {
            gIC.SwitchToLandscape();
        }
    }

    /// <summary>
    /// Passes true, whereas ToggleCardboard passes false to the same controller method.
    /// </summary>
    public void ForceCardboard()
    {
        if (null != gIC)
        {
            gIC.ToggleForceCardboard(true);
        }
    }

    public void ToggleCardboard()
    {
        if (null != gIC)
        {
            gIC.ToggleForceCardboard(false);
        }
    }
}
