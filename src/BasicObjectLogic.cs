using UnityEngine;

/// <summary>
/// Base logic of the job-site objects built from a BaseObjectSettingsParameter: names the object by its ID,
/// parents it, places it (feet to meters, z flipped), colours it and registers it with the jobsite.
/// </summary>
public class BasicObjectLogic : AbstractObjectLogic
{
    protected BaseObjectSettingsParameter mObjectSettings;

    public BaseObjectSettingsParameter Settings
    {
        get
        {
            return mObjectSettings;
        }
        set
        {
            mObjectSettings = value;
            mParam = value;
            ApplySettings();
        }
    }

    protected override void ApplySettings()
    {
        name = mObjectSettings.ID.ToString();
        SetToParent();
        transform.localPosition = new Vector3(mObjectSettings.X, mObjectSettings.Y, -mObjectSettings.Z).ToMeters();
        SetColor();
        base.ApplySettings();
    }

    public virtual void AdjustScale(Vector3 Size, Vector3 Position)
    {
    }

    public virtual void AdjustRotation(Vector3 rotationAngles)
    {
    }

    protected virtual void SetColor()
    {
        Renderer lRenderer = GetComponent<Renderer>();
        if (lRenderer != null)
        {
            Color lColor = ColorUtil.ColorFromHex(mObjectSettings.strColor);
            lColor.a = mObjectSettings.Transparent ? 0.6f : 1f;
            lRenderer.material.color = lColor;
        }
    }

    protected virtual void SetToParent()
    {
        if (!string.IsNullOrEmpty(mObjectSettings.Parent))
        {
            GameObject lParent = Jobsite.Instance.FindGameObjectInJobSite(mObjectSettings.Parent);
            if (lParent != null)
            {
                transform.SetParent(lParent.transform, false);
            }
        }
    }
}
