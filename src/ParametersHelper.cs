/*
 * Declares the JSON-mapped parameter classes and ParametersHelper, which picks the object settings
 * class for a raw JSON string. GetObjectType scans LitJson tokens for the first value equal to
 * "Type" and parses the token after it into EObjectType. ParseObjectParams then maps the whole
 * string onto the matching BaseObjectSettingsParameter subclass with JsonMapper, and uses
 * CustomSettingsParameter when no case matches. Several settings classes add a copy constructor
 * and an IsEqual overload that compares a chosen set of fields, using Mathf.Approximately for
 * floats.
 */
using LitJson;
using System;
using UnityEngine;

/// <summary>
/// Names must match the JSON Type value exactly, since Enum.Parse is case-sensitive here, so "box"
/// fails and yields Custom. Settings and Custom have no case in ParseObjectParams and take its
/// default branch.
/// </summary>
public enum EObjectType
{
    Box,
    Cylinder,
    ZCylinder,
    Text,
    Sphere,
    Crane,
    Settings,
    Complex,
    Custom,
    SupportLine,
    Dimension,
    Ground,
}

/// <summary>
/// Carries a single PostUrl string; like the other small classes here, it adds fields to
/// AbstractParameter for JsonMapper to fill by exact name.
/// </summary>
public class ScreenCaptureParameter : AbstractParameter
{
    public string PostUrl;

}
public class RequestNotificationParameter : AbstractParameter
{
    public int Flag;
}
/// <summary>
/// ID is a string here, unlike the int ID in BaseObjectSettingsParameter.
/// </summary>
[Serializable]
public class SelectImageParameter : AbstractParameter
{
    public string ID;
}
public class RequestImageParameter : AbstractParameter
{
    public string PostUrl;
    public float AspectRatio;
    public bool IsHighRes;
    public bool ColorBackground;
    public int AntiAlias;
    public int PrintType;
    public int Type;
}
public class ResetSceneParameter : AbstractParameter
{
    public string UnityPlayerID;
}
#region Crane Editor
/// <summary>
/// Identifies a crane by two strings whose names are lower camel case, so the JSON keys must be
/// written the same way to be mapped.
/// </summary>
public class CollisionParameter : AbstractParameter
{
    public string craneName;
    public string craneModel;
}
public class CompleteComplexObjectParameter : AbstractParameter
{
    public int ID;
}
public class UserModeParameter : AbstractParameter
{
    public int ViewMode;
}
/// <summary>
/// AddMeetingRoomParameter, View2DObjectParameter and View3DObjectParameter declare the same four
/// fields, so one JSON shape maps onto any of them.
/// </summary>
public class AddMeetingRoomParameter : AbstractParameter
{
    public string Parent;
    public int ID;
    public string URL;
    public int Version;
}

public class View2DObjectParameter : AbstractParameter
{
    public string Parent;
    public int ID;
    public string URL;
    public int Version;
}
public class View3DObjectParameter : AbstractParameter
{
    public string Parent;
    public int ID;
    public string URL;
    public int Version;
}
/// <summary>
/// The crane removal and selection classes take a string ID, while object settings use an int ID.
/// </summary>
public class RemoveCraneParameter : AbstractParameter
{
    public string ID;
}
public class SelectCraneParameter : AbstractParameter
{
  public string ID;
}
/// <summary>
/// CalledFromBrowser stays false when the JSON omits it.
/// </summary>
public class SelectObjectParameter : AbstractParameter
{
    public string ID;
    public bool CalledFromBrowser;
}
#endregion
#region Sky, sun, cab camera
/// <summary>
/// Declared internal, so only code in the same assembly can use it, unlike the public parameter
/// classes.
/// </summary>
internal class SkyboxParameter : AbstractParameter
{
    public int Sky;
    public string URL;
}
internal class SunPositionParameter : AbstractParameter
{
    public int Angle;
    public int PositionX;
    public int PositionZ;
}
#endregion
#region Camera
/// <summary>
/// vPosition and vRotation are properties, which JsonMapper fills through their setters just as it
/// fills fields; both use CabViewRotation as a plain X, Y, Z holder.
/// </summary>
public class CabViewParameter : AbstractParameter
{
    public CabViewRotation vPosition { get; set; }
    public CabViewRotation vRotation { get; set; }

    public string JoystickConfiguration;
    public string CabConfiguration;
}
public class CabViewRotation
{
    public float X;
    public float Y;
    public float Z;
}
#endregion
#region Settings
/// <summary>
/// Scene-wide display options rather than one object's settings. Units, Ground, Sky, FontType,
/// DimensionMode and NumberFormat are plain ints, so any integer is accepted when the JSON is
/// mapped.
/// </summary>
[Serializable]
public class Settings : AbstractParameter
{
    public SerializableVector2 GridSize;
    public bool CheckClearances;
    public int Units;
    public int Ground;
    public int Sky;
    public string strFontColor;
    public int FontType;
    public float FontSize;

    public bool ShowGrid;
    public bool ShowGridLabels;
    public float GridSpacing;

    public bool ShowJobsiteOrigin;
    public bool ShowJobsiteOriginY;
    public int DimensionMode;
    public float Zoom;
    public bool Shadows;
    public bool ShowAxes;
    public int NumberFormat;
    public string Language;
	public string LanguageCode;
	public string sFeet;
	public string sMeters;
    public bool ShowJobsite;
    public bool ShowCranes;
    public bool HideArrows;
    public bool HideLines;
    public bool RemoveClearanceLines;
    public string ClearanceLineColor;
    public float ClearanceLineWidth;
    public string ClearanceTextColor;
    public float ClearanceTextSize;
    public string DimensionLineColor;
    public float DimensionLineWidth;
    public string DimensionTextColor;
    public float DimensionTextSize;
    public bool IsCorporateAccount;
}
public class IncrementParameter : AbstractParameter
{
    public float MoveIncrement;
    public float ScaleIncrement;
}
[Serializable]
public class UIParameters : AbstractParameter
{
    public bool MainMenu;
}

#endregion
#region Scene
/// <summary>
/// Has the same Parent, ID and URL as the meeting room and view classes, but no Version.
/// </summary>
public class LoadMovieParameter : AbstractParameter
{
    public string Parent;
    public int ID;
    public string URL;
}
public class ShowJobsiteParameter : AbstractParameter
{
    public bool Visible;
}
/// <summary>
/// Carries both a URL and a fileContent string; either may be absent from the JSON and then stays
/// null.
/// </summary>
public class LoadFileParameter : AbstractParameter
{
    public string URL;
    public string fileContent;
}
/// <summary>
/// Adds no fields to AbstractParameter.
/// </summary>
public class LoadBoothObjectParameter : AbstractParameter
{
}
public class LoadBoothImageParameter : AbstractParameter
{
}
public static class ParametersHelper
{
   
    #region Fields
    /// <summary>
    /// Matched against every token value, property names and string values alike, so the first
    /// "Type" anywhere in the JSON, nested or not, decides the object type.
    /// </summary>
    const string TYPE_TOKEN = "Type";
    #endregion

    #region Public methods

    /// <summary>
    /// Reads the JSON twice: GetObjectType picks the class, then JsonMapper fills it from the whole
    /// string. Keys absent from the JSON keep their field initializer values, so
    /// {"Type":"Box","Length":2} gives a BoxSettingsParameter with Length 2 and Width and Depth
    /// 3.28084. Complex maps to WidthHeightLengthSettingsParameter, not ComplexSettingsParameter,
    /// and exceptions from JsonMapper are not caught here.
    /// </summary>
    public static BaseObjectSettingsParameter ParseObjectParams(string aRawParams)
    {
        BaseObjectSettingsParameter settingsParams = null;

        switch (GetObjectType(aRawParams))
        {
            case EObjectType.Box:
                settingsParams = JsonMapper.ToObject<BoxSettingsParameter>(aRawParams);
                break;

            case EObjectType.Cylinder:
                settingsParams = JsonMapper.ToObject<CylinderSettingsParameter>(aRawParams);
                break;

            case EObjectType.ZCylinder:
                settingsParams = JsonMapper.ToObject<ZCylinderSettingsParameter>(aRawParams);
                break;

            case EObjectType.Text:
                settingsParams = JsonMapper.ToObject<TextSettingsParameter>(aRawParams);
                break;

            case EObjectType.Sphere:
                settingsParams = JsonMapper.ToObject<SphereSettingsParameter>(aRawParams);
                break;

            case EObjectType.Crane:
                settingsParams = JsonMapper.ToObject<CraneSettingParameter>(aRawParams);
                break;

            case EObjectType.Complex:
                settingsParams = JsonMapper.ToObject<WidthHeightLengthSettingsParameter>(aRawParams);
                break;
            case EObjectType.SupportLine:
                settingsParams = JsonMapper.ToObject<SupportLinesParameter>(aRawParams);
                break;

            case EObjectType.Dimension:
               settingsParams = JsonMapper.ToObject<DimensionsSettingsParameter>(aRawParams);
                break;
            case EObjectType.Ground:
              settingsParams=JsonMapper.ToObject<GroundSettingsParameter>(aRawParams);
                break;
            default:
                settingsParams = JsonMapper.ToObject<CustomSettingsParameter>(aRawParams);
                break;
        }

        return settingsParams;
    }

    /// <summary>
    /// Stops at the first match and reads exactly one more token, so only the value directly after
    /// the Type key counts. A value that fails to parse, and input without a Type token, both yield
    /// Custom. Errors from reader.Read itself are outside the try block and propagate to the
    /// caller.
    /// </summary>
    public static EObjectType GetObjectType(string aRawParams)
    {
        JsonReader reader = new JsonReader(aRawParams);

        bool isTypeTokenFinded = false;
       
        while (reader.Read())
        {
            // The flag was set on the previous iteration, so this token is the one after "Type";
            // for {"Type":"Crane"} it is the string Crane.
            if (isTypeTokenFinded == true)
            {

                EObjectType resultType = EObjectType.Custom;

                try
                {
                   // A numeric JSON value makes the (String) cast throw, so "Type": 2 gives
                   // Custom, while the string "2" parses as the third enum member, ZCylinder. An
                   // unknown name such as "Cone", or a null value, also throws and gives Custom. A
                   // numeric string outside the enum, such as "99", parses without error into a
                   // value that ParseObjectParams sends to its default branch.
                   resultType=(EObjectType)(Enum.Parse(typeof(EObjectType), (String)reader.Value));
                }
                catch(Exception e)
                {
                    // Only the message is logged, and the method still returns Custom.
                    Debug.Log(e.Message);
                }

                return resultType;

            }
            else if ((reader.Value != null) && (reader.Value.ToString() == TYPE_TOKEN))
            {
                isTypeTokenFinded = true;
            }
        }

        // Reached when the input runs out before a Type token, or when Type is its last token.
        return EObjectType.Custom;
    }
    #endregion
}
#endregion
#region Object Editor
/// <summary>
/// Fields shared by every object settings class that ParseObjectParams returns; ID is an int here,
/// and Type holds the name string that GetObjectType parses.
/// </summary>
[Serializable]
public class BaseObjectSettingsParameter : AbstractParameter
{
    public string Parent;
    public string Type;
    public int ID;
    //Color should be hex value
    public string strColor;
    public bool Transparent;
    public int Level;
    public float X;
    public float Y;
    public float Z;
    public int SubType;
    public string Description;
    public bool IgnoreCollisions;
    public int CraneID;
}
/// <summary>
/// Base for the box, custom, crane, ground and line-distance classes; ParseObjectParams also
/// returns it directly for Type Complex.
/// </summary>
[Serializable]
public class WidthHeightLengthSettingsParameter : BaseObjectSettingsParameter
{   

    public float ComplexLength = 3.28084f;
    public float ComplexWidth = 3.28084f;
    public float ComplexDepth = 3.28084f;
    public float RotationX;
    public float Rotation;
    public float Angle;
    public bool ShowLength;
    public bool ShowWidth;
    public bool ShowDepth;
    /// <summary>
    /// Compares Parent, ID, Type, strColor, Transparent, position, the three Complex sizes and
    /// three rotations; Level, SubType, Description, IgnoreCollisions, CraneID and the Show flags
    /// are ignored. Floats use Mathf.Approximately, so 2.0 and 2.0000001 count as equal. The
    /// argument must not be null. Subclass IsEqual methods are overloads, so which one runs depends
    /// on the argument's static type.
    /// </summary>
    public bool IsEqual(WidthHeightLengthSettingsParameter _settings)
    {
        if (this.Parent == _settings.Parent &&
            this.ID == _settings.ID &&
            this.Type == _settings.Type &&
            this.strColor == _settings.strColor &&
            this.Transparent == _settings.Transparent &&
            Mathf.Approximately(this.X, _settings.X) &&
            Mathf.Approximately(this.Y, _settings.Y) &&
            Mathf.Approximately(this.Z, _settings.Z) &&
            Mathf.Approximately(this.ComplexLength, _settings.ComplexLength) &&
            Mathf.Approximately(this.ComplexWidth, _settings.ComplexWidth) &&
            Mathf.Approximately(this.ComplexDepth, _settings.ComplexDepth) &&
            Mathf.Approximately(this.RotationX, _settings.RotationX) &&
            Mathf.Approximately(this.Rotation, _settings.Rotation) &&
            Mathf.Approximately(this.Angle, _settings.Angle))
            return true;
        return false;
    }
}

/// <summary>
/// Adds nothing to WidthHeightLengthSettingsParameter; ParseObjectParams maps Complex to the parent
/// class, not to this one.
/// </summary>
[Serializable]
public class ComplexSettingsParameter : WidthHeightLengthSettingsParameter
{
}

[Serializable]
//Custom is a imported object
public class CustomSettingsParameter : WidthHeightLengthSettingsParameter
{
    /// <summary>
    /// Length, Width and Depth are separate from the inherited Complex sizes, which neither the
    /// copy constructor nor IsEqual here touches.
    /// </summary>
    public float Length;
    public float Width;
    public float Depth;

    public string URL;
    public int Version;

    public float DefaultL;
    public float DefaultW;
    public float DefaultD;
    public bool IsCrane;

    /// <summary>
    /// JsonMapper needs this parameterless constructor, since declaring the copy constructor
    /// removes the implicit one.
    /// </summary>
    public CustomSettingsParameter() { }
    /// <summary>
    /// Copies fields one by one. Fields not assigned here, such as the Complex sizes, SubType,
    /// CraneID and IgnoreCollisions, keep their initializer values, so a new field must be added
    /// here to be copied.
    /// </summary>
    public CustomSettingsParameter(CustomSettingsParameter _settings)
    {
        this.Parent = _settings.Parent;
        this.ID = _settings.ID;
        this.Type = _settings.Type;
        this.strColor = _settings.strColor;
        this.Transparent = _settings.Transparent;
        this.Level = _settings.Level;
        this.X = _settings.X;
        this.Y = _settings.Y;
        this.Z = _settings.Z;
        this.Description = _settings.Description;
        this.URL = _settings.URL;
        this.Length = _settings.Length;
        this.Width = _settings.Width;
        this.Depth = _settings.Depth;
        this.RotationX = _settings.RotationX;
        this.Rotation = _settings.Rotation;
        this.Angle = _settings.Angle;
        this.ShowDepth = _settings.ShowDepth;
        this.ShowLength = _settings.ShowLength;
        this.ShowWidth = _settings.ShowWidth;
        this.IsCrane = _settings.IsCrane;
        DefaultL = _settings.DefaultL;
        DefaultD = _settings.DefaultD;
        DefaultW = _settings.DefaultW;
        Version = _settings.Version;
    }

    /// <summary>
    /// Adds URL and the Length, Width, Depth and Default sizes to the base comparison, but leaves
    /// out the Complex sizes, Version, IsCrane and the Show flags. Passing an object typed as
    /// WidthHeightLengthSettingsParameter selects the base overload instead.
    /// </summary>
    public bool IsEqual(CustomSettingsParameter _settings)
    {
        if (this.Parent == _settings.Parent &&
            this.ID == _settings.ID &&
            this.Type == _settings.Type &&
            this.strColor == _settings.strColor &&
            this.Transparent == _settings.Transparent &&
            Mathf.Approximately(this.X, _settings.X) &&
            Mathf.Approximately(this.Y, _settings.Y) &&
            Mathf.Approximately(this.Z, _settings.Z) &&
            this.URL == _settings.URL &&
            Mathf.Approximately(this.Length, _settings.Length) &&
            Mathf.Approximately(this.Width, _settings.Width) &&
            Mathf.Approximately(this.Depth, _settings.Depth) &&
            Mathf.Approximately(this.RotationX, _settings.RotationX) &&
            Mathf.Approximately(this.Rotation, _settings.Rotation) &&
            Mathf.Approximately(this.Angle, _settings.Angle) &&
            Mathf.Approximately(this.DefaultL, _settings.DefaultL) &&
            Mathf.Approximately(this.DefaultD, _settings.DefaultD) &&
            Mathf.Approximately(this.DefaultW, _settings.DefaultW))
            return true;
        return false;
    }
}

/// <summary>
/// Declares no constructors, so only the implicit parameterless one exists, because constructors of
/// CustomSettingsParameter are not inherited. Its IsEqual is the inherited one, which does not
/// compare CraneType.
/// </summary>
[Serializable]
public class CraneSettingParameter : CustomSettingsParameter
{
    public string CraneType;
}

/// <summary>
/// Built for Type Text; it has no copy constructor or IsEqual of its own, so only the base fields
/// and these two exist.
/// </summary>
[Serializable]
public class TextSettingsParameter : BaseObjectSettingsParameter
{
    public string TextToDisplay;
    public float Size;
}
/// <summary>
/// Box sizes live in Length, Width and Depth beside the inherited Complex sizes; the copy
/// constructor sets only the first three, while the Vector3 constructor sets both.
/// </summary>
[Serializable]
public class BoxSettingsParameter : WidthHeightLengthSettingsParameter
{
    public float Length = 3.28084f;
    public float Width = 3.28084f;
    public float Depth = 3.28084f;
    public string ImageURL;
    public bool ImageOnSides;
    public bool IsGlass;
    public float Transparency; 
    /// <summary>
    /// Each offset field gets its own new instance per object; neither constructor below copies
    /// them, so a copy starts with fresh offsets.
    /// </summary>
    public SerializableQuaternion TopOffset = new SerializableQuaternion();
    public SerializableQuaternion FrontTopOffset = new SerializableQuaternion();
    public SerializableQuaternion FrontBottomOffset = new SerializableQuaternion();
    public SerializableQuaternion FrontRightOffset = new SerializableQuaternion();
    public SerializableQuaternion FrontLeftOffset = new SerializableQuaternion();
    public SerializableQuaternion BackTopOffset = new SerializableQuaternion();
    public SerializableQuaternion BackBottomOffset = new SerializableQuaternion();
    public SerializableQuaternion BackRightOffset = new SerializableQuaternion();
    public SerializableQuaternion BackLeftOffset = new SerializableQuaternion();
    public SerializableQuaternion TopRightOffset = new SerializableQuaternion();
    public SerializableQuaternion TopLeftOffset = new SerializableQuaternion();
    public SerializableQuaternion BottomRightOffset = new SerializableQuaternion();
    public SerializableQuaternion BottomLeftOffset = new SerializableQuaternion();
    
    /// <summary>
    /// Required by JsonMapper for Type Box, and by GroundSettingsParameter's constructors, which
    /// chain to it implicitly.
    /// </summary>
    public BoxSettingsParameter() { }
    /// <summary>
    /// Also leaves IsGlass, Transparency, the Complex sizes, SubType, CraneID and IgnoreCollisions
    /// at their initializer values.
    /// </summary>
    public BoxSettingsParameter(BoxSettingsParameter _settings)
    {
        this.Parent = _settings.Parent;
        this.ID = _settings.ID;
        this.Type = _settings.Type;
        this.strColor = _settings.strColor;
        this.Transparent = _settings.Transparent;
        this.Level = _settings.Level;
        this.X = _settings.X;
        this.Y = _settings.Y;
        this.Z = _settings.Z;
        this.Description = _settings.Description;
        this.Length = _settings.Length;
        this.Width = _settings.Width;
        this.Depth = _settings.Depth;
        this.RotationX = _settings.RotationX;
        this.Rotation = _settings.Rotation;
        this.Angle = _settings.Angle;
        this.ShowDepth = _settings.ShowDepth;
        this.ShowLength = _settings.ShowLength;
        this.ShowWidth = _settings.ShowWidth;
        this.ImageURL = _settings.ImageURL;
        this.ImageOnSides = _settings.ImageOnSides;
    }

    /// <summary>
    /// Reads the vector as x = length, y = depth, z = width, so (4, 2, 3) sets Length and
    /// ComplexLength to 4, Depth and ComplexDepth to 2, and Width and ComplexWidth to 3. The
    /// source's own sizes are ignored, and the image fields stay unset.
    /// </summary>
    public BoxSettingsParameter(WidthHeightLengthSettingsParameter _settings, Vector3 lengthHeightWidth)
    {
        this.Parent = _settings.Parent;
        this.ID = _settings.ID;
        this.Type = _settings.Type;
        this.strColor = _settings.strColor;
        this.Transparent = _settings.Transparent;
        this.Level = _settings.Level;
        this.X = _settings.X;
        this.Y = _settings.Y;
        this.Z = _settings.Z;
        this.Description = _settings.Description;
        this.Length = lengthHeightWidth.x;
        this.Width = lengthHeightWidth.z;
        this.Depth = lengthHeightWidth.y;
        this.ComplexLength = lengthHeightWidth.x;
        this.ComplexWidth = lengthHeightWidth.z;
        this.ComplexDepth = lengthHeightWidth.y;
        this.RotationX = _settings.RotationX;
        this.Rotation = _settings.Rotation;
        this.Angle = _settings.Angle;
        this.ShowDepth = _settings.ShowDepth;
        this.ShowLength = _settings.ShowLength;
        this.ShowWidth = _settings.ShowWidth;
      
    }

    /// <summary>
    /// Compares the Box Length, Width and Depth rather than the Complex sizes, plus ImageURL and
    /// ImageOnSides; IsGlass, Transparency and the offsets are ignored.
    /// </summary>
    public bool IsEqual(BoxSettingsParameter _settings)
    {
        if (this.Parent == _settings.Parent &&
            this.ID == _settings.ID &&
            this.Type == _settings.Type &&
            this.strColor == _settings.strColor &&
            this.Transparent == _settings.Transparent &&
            Mathf.Approximately(this.X, _settings.X) &&
            Mathf.Approximately(this.Y, _settings.Y) &&
            Mathf.Approximately(this.Z, _settings.Z) &&
            Mathf.Approximately(this.Length, _settings.Length) &&
            Mathf.Approximately(this.Width, _settings.Width) &&
            Mathf.Approximately(this.Depth, _settings.Depth) &&
            Mathf.Approximately(this.RotationX, _settings.RotationX) &&
            Mathf.Approximately(this.Rotation, _settings.Rotation) &&
            Mathf.Approximately(this.Angle, _settings.Angle)&&
            this.ImageURL == _settings.ImageURL&&
            this.ImageOnSides==_settings.ImageOnSides)
        return true;
        return false;
    }
}

/// <summary>
/// Has the same extra fields as BoxSettingsParameter but derives directly from
/// WidthHeightLengthSettingsParameter, with no constructors or IsEqual of its own; no Type value in
/// ParseObjectParams produces it.
/// </summary>
[Serializable]
public class LineDistanceParameter : WidthHeightLengthSettingsParameter
{
    public float Length = 3.28084f;
    public float Width = 3.28084f;
    public float Depth = 3.28084f;
    public string ImageURL;
    public bool ImageOnSides;
    public SerializableQuaternion TopOffset = new SerializableQuaternion();
    public SerializableQuaternion FrontTopOffset = new SerializableQuaternion();
    public SerializableQuaternion FrontBottomOffset = new SerializableQuaternion();
    public SerializableQuaternion FrontRightOffset = new SerializableQuaternion();
    public SerializableQuaternion FrontLeftOffset = new SerializableQuaternion();
    public SerializableQuaternion BackTopOffset = new SerializableQuaternion();
    public SerializableQuaternion BackBottomOffset = new SerializableQuaternion();
    public SerializableQuaternion BackRightOffset = new SerializableQuaternion();
    public SerializableQuaternion BackLeftOffset = new SerializableQuaternion();
    public SerializableQuaternion TopRightOffset = new SerializableQuaternion();
    public SerializableQuaternion TopLeftOffset = new SerializableQuaternion();
    public SerializableQuaternion BottomRightOffset = new SerializableQuaternion();
    public SerializableQuaternion BottomLeftOffset = new SerializableQuaternion();
    public bool IsGlass;
    public float Transparency; 
}

/// <summary>
/// Derives from the base class, not the width-height-length one, so RotationX, Rotation and Angle
/// are its own fields here.
/// </summary>
[Serializable]
public class CylinderSettingsParameter : BaseObjectSettingsParameter
{
    public float Size = 6.56168f;
    public float Radius = 1.64042f;
    public float RotationX;
    public float Rotation;
    public float Angle;
    public float Transparency; 
    public string ImageURL;
    public bool ShowSize;
    public bool ShowDiameter;
    
    public CylinderSettingsParameter() { }
    /// <summary>
    /// Copies Transparency and the Show flags, which IsEqual does not compare.
    /// </summary>
    public CylinderSettingsParameter(CylinderSettingsParameter _settings)
    {
        this.Parent = _settings.Parent;
        this.ID = _settings.ID;
        this.Type = _settings.Type;
        this.strColor = _settings.strColor;
        this.Transparent = _settings.Transparent;
        this.Level = _settings.Level;
        this.X = _settings.X;
        this.Y = _settings.Y;
        this.Z = _settings.Z;
        this.Description = _settings.Description;
        this.Size = _settings.Size;
        this.Radius = _settings.Radius;
        this.RotationX = _settings.RotationX;
        this.Angle = _settings.Angle;
        this.Rotation = _settings.Rotation;
        this.Transparency = _settings.Transparency;
        this.ShowSize = _settings.ShowSize;
        this.ShowDiameter = _settings.ShowDiameter;
        this.ImageURL = _settings.ImageURL;

    }
    /// <summary>
    /// Besides the base fields, compares size, radius, the three rotations and ImageURL;
    /// Transparency and the Show flags do not affect the result.
    /// </summary>
    public bool IsEqual(CylinderSettingsParameter _settings)
    {
        if (this.Parent == _settings.Parent &&
            this.ID == _settings.ID &&
            this.Type == _settings.Type &&
            this.strColor == _settings.strColor &&
            this.Transparent == _settings.Transparent &&
            Mathf.Approximately(this.X, _settings.X) &&
            Mathf.Approximately(this.Y, _settings.Y) &&
            Mathf.Approximately(this.Z, _settings.Z) &&
            Mathf.Approximately(this.Size, _settings.Size) &&
            Mathf.Approximately(this.Radius, _settings.Radius) &&
            Mathf.Approximately(this.RotationX, _settings.RotationX) &&
            Mathf.Approximately(this.Angle, _settings.Angle) &&
            Mathf.Approximately(this.Rotation, _settings.Rotation)&&
            this.ImageURL==_settings.ImageURL)
            return true;
        return false;
    }

}

/// <summary>
/// Like the cylinder settings, but with a single Rotation plus an Orientation value, and no
/// RotationX or Angle.
/// </summary>
[Serializable]
public class ZCylinderSettingsParameter : BaseObjectSettingsParameter
{
    public float Size=6.56168f;
    public float Radius=1.64042f;
    public float Rotation;
    public float Transparency;
    public string ImageURL;
    public bool ShowSize;
    public bool ShowDiameter;
    public SerializableQuaternion Orientation = new Quaternion().ToSerializable();
    public ZCylinderSettingsParameter() { }
    public ZCylinderSettingsParameter(ZCylinderSettingsParameter _settings)
    {
        this.Parent = _settings.Parent;
        this.ID = _settings.ID;
        this.Type = _settings.Type;
        this.strColor = _settings.strColor;
        this.Transparent = _settings.Transparent;
        this.Level = _settings.Level;
        this.X = _settings.X;
        this.Y = _settings.Y;
        this.Z = _settings.Z;
        this.Description = _settings.Description;
        this.Size = _settings.Size;
        this.Radius = _settings.Radius;
        this.Rotation = _settings.Rotation;
        this.Transparency = _settings.Transparency;
        this.Orientation = _settings.Orientation;
        this.ShowSize = _settings.ShowSize;
        this.ShowDiameter = _settings.ShowDiameter;
        this.ImageURL = _settings.ImageURL;

    }
    /// <summary>
    /// Besides the base fields, compares size, radius, Rotation and ImageURL; Orientation,
    /// Transparency and the Show flags are left out.
    /// </summary>
    public bool IsEqual(ZCylinderSettingsParameter _settings)
    {
        if (this.Parent == _settings.Parent &&
            this.ID == _settings.ID &&
            this.Type == _settings.Type &&
            this.strColor == _settings.strColor &&
            this.Transparent == _settings.Transparent &&
            Mathf.Approximately(this.X, _settings.X) &&
            Mathf.Approximately(this.Y, _settings.Y) &&
            Mathf.Approximately(this.Z, _settings.Z) &&
            Mathf.Approximately(this.Size, _settings.Size) &&
            Mathf.Approximately(this.Radius, _settings.Radius) &&
            Mathf.Approximately(this.Rotation, _settings.Rotation)&&
            this.ImageURL==_settings.ImageURL)
            return true;
        return false;
    }

}

/// <summary>
/// Radius is the only size; Transparency is neither copied by the copy constructor nor compared in
/// IsEqual.
/// </summary>
[Serializable]
public class SphereSettingsParameter : BaseObjectSettingsParameter
{
    public float Radius = 1.64042f;
    
    public float Transparency;
    public string ImageURL;
    public bool ShowDiameter;
    public SphereSettingsParameter() { }
    public SphereSettingsParameter(SphereSettingsParameter _settings)
    {
        this.Parent = _settings.Parent;
        this.ID = _settings.ID;
        this.Type = _settings.Type;
        this.strColor = _settings.strColor;
        this.Transparent = _settings.Transparent;
        this.Level = _settings.Level;
        this.X = _settings.X;
        this.Y = _settings.Y;
        this.Z = _settings.Z;
        this.Description = _settings.Description;
        this.Radius = _settings.Radius;
        this.ShowDiameter = _settings.ShowDiameter;
        this.ImageURL = _settings.ImageURL;
    }
    public bool IsEqual(SphereSettingsParameter _settings)
    {
        if (this.Parent == _settings.Parent &&
            this.ID == _settings.ID &&
            this.Type == _settings.Type &&
            this.strColor == _settings.strColor &&
            this.Transparent == _settings.Transparent &&
            Mathf.Approximately(this.X, _settings.X) &&
            Mathf.Approximately(this.Y, _settings.Y) &&
            Mathf.Approximately(this.Z, _settings.Z) &&
            Mathf.Approximately(this.Radius, _settings.Radius)&&
            this.ImageURL==_settings.ImageURL)
            return true;
        return false;
    }
}

/// <summary>
/// Extends the box settings with an origin; its constructors chain to BoxSettingsParameter's
/// parameterless one, so the box offsets and defaults are set before the copy.
/// </summary>
[Serializable]
public class GroundSettingsParameter : BoxSettingsParameter
{
   
    public float OriginX;
    public float OriginY;
    public float OriginZ;
    public GroundSettingsParameter() { }
    public GroundSettingsParameter(GroundSettingsParameter _settings)
    {

        this.Parent = _settings.Parent;
        this.ID = _settings.ID;
        this.Type = _settings.Type;
        this.strColor = _settings.strColor;
        this.Transparent = _settings.Transparent;
        this.Level = _settings.Level;
        this.X = _settings.X;
        this.Y = _settings.Y;
        this.Z = _settings.Z;
        this.Description = _settings.Description;
        this.Length = _settings.Length;
        this.Width = _settings.Width;
        this.Depth = _settings.Depth;
        this.RotationX = _settings.RotationX;
        this.Rotation = _settings.Rotation;
        this.Angle = _settings.Angle;
        this.ShowDepth = _settings.ShowDepth;
        this.ShowLength = _settings.ShowLength;
        this.ShowWidth = _settings.ShowWidth;
        this.ImageURL = _settings.ImageURL;
        this.ImageOnSides = _settings.ImageOnSides;
        this.OriginX = _settings.OriginX;
        this.OriginY = _settings.OriginY;
        this.OriginZ = _settings.OriginZ;
    }
    /// <summary>
    /// The box comparison plus OriginX, OriginY and OriginZ through Mathf.Approximately.
    /// </summary>
    public bool IsEqual(GroundSettingsParameter _settings)
    {
        if (this.Parent == _settings.Parent &&
            this.ID == _settings.ID &&
            this.Type == _settings.Type &&
            this.strColor == _settings.strColor &&
            this.Transparent == _settings.Transparent &&
            Mathf.Approximately(this.X, _settings.X) &&
            Mathf.Approximately(this.Y, _settings.Y) &&
            Mathf.Approximately(this.Z, _settings.Z) &&
            Mathf.Approximately(this.Length, _settings.Length) &&
            Mathf.Approximately(this.Width, _settings.Width) &&
            Mathf.Approximately(this.Depth, _settings.Depth) &&
            Mathf.Approximately(this.RotationX, _settings.RotationX) &&
            Mathf.Approximately(this.Rotation, _settings.Rotation) &&
            Mathf.Approximately(this.Angle, _settings.Angle) &&
            this.ImageURL == _settings.ImageURL &&
            this.ImageOnSides == _settings.ImageOnSides&&
            Mathf.Approximately(this.OriginX, _settings.OriginX)&&
            Mathf.Approximately(this.OriginY, _settings.OriginY)&&
            Mathf.Approximately(this.OriginZ, _settings.OriginZ))
            return true;
        return false;
    }
}
/// <summary>
/// Two endpoints, X1..Z1 and X2..Z2, plus offsets and label text; built for Type Dimension.
/// </summary>
[Serializable]
public class DimensionsSettingsParameter : BaseObjectSettingsParameter
{
    public float X1;
    public float Y1;
    public float Z1;
    public float X2;
    public float Y2;
    public float Z2;
    public float Offset;
    public float YOffset;
    public string Text;
}

/// <summary>
/// Holds the same nine fields as DimensionsSettingsParameter but stands alone, deriving from
/// nothing and carrying none of the base object fields.
/// </summary>
[Serializable]
public class DimensionSettingParameterEdited
{
    public float X1;
    public float Y1;
    public float Z1;
    public float X2;
    public float Y2;
    public float Z2;
    public float Offset;
    public float YOffset;
    public string Text;
    public DimensionSettingParameterEdited()
    {

    }
}

/// <summary>
/// Built for Type SupportLine. Level1 and Level2 are strings while the inherited Level is an int,
/// and each end has its own coordinates and sheave radius and width.
/// </summary>
[Serializable]
public class SupportLinesParameter : BaseObjectSettingsParameter
{
    public float LineRadius;
    public int PartsOfLine;
    public string Level1;
    public float ExtraAngle;
    public float X1;
    public float Y1;
    public float Z1;
    public float Rotation;

    public float Sheave1Radius;
    public float Sheave1Width;

    public string Level2;
    public float X2;
    public float Y2;
    public float Z2;

    public float Sheave2Radius;
    public float Sheave2Width;
}

#endregion
#region Crane
/// <summary>
/// Uses a string ID and three rotation values, unlike the int ID of object settings.
/// </summary>
[Serializable]
public class CraneLevelParameters : AbstractParameter
{
    public string ID;
    public string Parent;
    public int Level;
    public float X;
    public float Y;
    public float Z;
    public float RotationX;
    public float RotationY;
    public float RotationZ;

}
/// <summary>
/// Each crane part color is a separate string.
/// </summary>
public class CraneColorsParameters : AbstractParameter
{
    public string Parent;
    public string BoomSection;
    public string Carrier;
    public string Counterweight;
    public string Crane;
    public string CraneTrim;
    public string Lattice;
    public string Outrigger;
    public string Upperworks;
    public string UpperworksTrim;
}
#endregion
#region Booth
/// <summary>
/// Pairs a string crane ID with a joystick configuration string.
/// </summary>
public class EditJoystickConfigParameter : AbstractParameter
{
    public string CraneID;
    public string JoystickConfiguration;
}
#endregion
#region AR
/// <summary>
/// Carries only a string crane ID.
/// </summary>
public class CraneParameters : AbstractParameter
{
    public string ID;
}
#endregion
