using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Interpretation of Command Pattern
/// This Command checks the crane's bounds against the bounds of the job-site objects that are not part of it
/// and not tagged IgnoreCollisions, and reports the colliding objects' IDs to the page.
/// </summary>
public class CollisionDetectionCommand : AbstractCommand
{
    private CollisionParameter mCollisionParam;

    public CollisionDetectionCommand(AbstractParameter aParam) : base(aParam)
    {
        mCollisionParam = aParam as CollisionParameter;
    }

    public override void Execute()
    {
        base.Execute();
        GameObject lCrane = Jobsite.Instance.FindGameObjectInJobSite(mCollisionParam.craneName);
        if (lCrane == null)
        {
            return;
        }

        // Each part's own bounds: the crane's root stays at the job-site origin, and ComputeBounds always holds its start point.
        List<Bounds> lCraneParts = new List<Bounds>();
        foreach (BasicObjectLogic lPart in lCrane.GetComponentsInChildren<BasicObjectLogic>())
        {
            lCraneParts.Add(lPart.gameObject.ComputeBounds());
        }
        List<string> lCollisions = new List<string>();
        foreach (BasicObjectLogic lObject in FindObjectsOfType<BasicObjectLogic>())
        {
            Transform lTransform = lObject.transform;
            Bounds lBounds = lObject.gameObject.ComputeBounds();
            if (!lTransform.IsChildOf(lCrane.transform) && !Utilities.ShouldIgnoreCollisions(lTransform) && lCraneParts.Exists(aPart => aPart.Intersects(lBounds)))
            {
                lCollisions.Add(lObject.name);
            }
        }

        WebCallsUtil.ExternalCall("CollisionDetected", "{" +
            WebCallsUtil.CreateParamNoBrackets("craneName", mCollisionParam.craneName) + "," +
            WebCallsUtil.CreateParamNoBrackets("craneModel", mCollisionParam.craneModel) + "," +
            WebCallsUtil.CreateParamNoBrackets("HasCollision", (lCollisions.Count > 0).ToString()) + "," +
            WebCallsUtil.CreateParamNoBrackets("Objects", string.Join(",", lCollisions)) + "}");
    }
}
