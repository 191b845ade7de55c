/*
 * Places a crane part from its level parameters and lets it leave and rejoin its crane.
 * SetParameter converts the stored feet position, with Z negated, into meters. It applies that
 * position locally, or through the remembered parent while the part is detached.
 * HandleLoadVisibility moves the part under the Jobsite root while the crane is hidden, and
 * restores it when shown, keeping its world position.
 */
using UnityEngine;

/// <summary>
/// Behavioural logic for a single crane part.  
/// 
/// </summary>
public class CranePartLogic : AbstractObjectLogic
{
    public enum CraneCouplingType { Load = 16 }

    CraneLevelParameters mCraneLevelParam;
    Transform mParent;

    protected override void Start()
    {
        base.Start();
        mIsSelectable = false;
    }

   public void SetParameter(CraneLevelParameters aLevelParam)
    {
        mCraneLevelParam = aLevelParam;

        Vector3 aCranePos = new Vector3(aLevelParam.X, aLevelParam.Y, -aLevelParam.Z);
        aCranePos = aCranePos.ToMeters();

        if (mParent == null) // So in the editor (ie: no parent)
        {
            transform.localPosition = aCranePos;
        } else
        {
            transform.position = mParent.TransformPoint(aCranePos);
        }

        Vector3 aTempRot = new Vector3(aLevelParam.RotationX, aLevelParam.RotationY, aLevelParam.RotationZ);
        transform.localRotation = Quaternion.Euler(aTempRot);

        ApplySettings();
        OnEnable();
    }

    public void HandleLoadVisibility(bool aCraneVisible)
    {
        if(!aCraneVisible && transform.parent != Jobsite.Instance.transform)
        {
            mParent = transform.parent;
            transform.SetParent(Jobsite.Instance.transform);
        } else if (aCraneVisible && mParent != null)
        {
            Vector3 aWorldPos = transform.position;
            transform.SetParent(mParent);
            transform.position = aWorldPos;
            mParent = null;
        }
    }

    protected override void OnEnable()
    {
        // Base enabling is skipped until SetParameter has supplied level parameters; SetParameter
        // then calls OnEnable itself.
        if (mCraneLevelParam != null)
            base.OnEnable();
    }

    public CraneLevelParameters Parameter
    {
        get
        {
            return mCraneLevelParam;
        }
    }
}
