/*
 * Shows this obstacle with transparentMat while something touches it, and with standardMat once
 * contact ends. Awake makes it ignore the base terrain and every other instance, so only other
 * objects trigger the swap. Collisions with activeObject or its direct children are excluded from
 * the swap.
 */
using UnityEngine;

public class SwapMaterialOnCollisions : MonoBehaviour
{
    public Material standardMat;
    public Material transparentMat;
    public Collider baseTerrainCol;
    GameObject activeObject;
    Collision activeCollision;

    private void Awake()
    {
        Collider myCollider = GetComponent<Collider>();

        // baseTerrainCol must be assigned; otherwise resting contact with the ground would keep
        // the obstacle transparent.
        Physics.IgnoreCollision(myCollider, baseTerrainCol, true);

        // Only instances that exist now are found. An instance created later pairs itself with
        // these in its own Awake, since each ignore covers both colliders.
        SwapMaterialOnCollisions[] swapObjects = FindObjectsOfType<SwapMaterialOnCollisions>();

        for (int i = 0; i < swapObjects.Length; i++)
        {
            if (swapObjects[i].gameObject != this.gameObject)
            {
                Collider otherCollider = swapObjects[i].gameObject.GetComponent<Collider>();
                Physics.IgnoreCollision(myCollider, otherCollider, true);
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        CheckSelectedObject();

        if (collision.gameObject != gameObject && !IsColliderInIgnoredChildren(collision))
        {

            GetComponent<MeshRenderer>().material = transparentMat;
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        CheckSelectedObject();

        if (collision.gameObject != gameObject && !IsColliderInIgnoredChildren(collision))
        {
            GetComponent<MeshRenderer>().material = transparentMat;
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        // Restores the standard look on any exit, even if another contact is still going on. That
        // contact's OnCollisionStay sets it transparent again on the next physics step.
        GetComponent<MeshRenderer>().material = standardMat;
    }

    private void CheckSelectedObject()
    {
    }

    /// <summary>
    /// This is a weird work around by just checking if the collider is outside of the ignored children
    /// by default we CANNOT edit the children, is the collider is dependant on a parent
    /// we only allow the child to be selected and it's children repositioned
    /// </summary>
    /// <param name="collision"></param>
    /// <returns></returns>
    private bool IsColliderInIgnoredChildren(Collision collision)
    {
        // With no active object, nothing is excluded.
        if (activeObject == null)
        {
            return false;
        }

        if (activeObject == collision.gameObject)
        {
            return true;
        }
        else
        {
            // Only direct children are compared, not deeper descendants.
            foreach (Transform child in activeObject.transform)
            {
                if (child.gameObject == collision.gameObject)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Ignores/Gains collisions with the selected Object
    /// </summary>
    /// <param name="newObj"></param>
    /// <param name="bIgnore"></param>
    private void IgnoreAllCollision(GameObject newObj, bool bIgnore)
    {

        Collider myCollider = GetComponent<Collider>();


        // The object's own collider is optional, and children without a collider are skipped.
        // Passing false restores the collisions.
        if (newObj.GetComponent<Collider>() != null)
        {
            Physics.IgnoreCollision(myCollider, newObj.GetComponent<Collider>(), bIgnore);

        }
        foreach (Transform child in newObj.transform)
        {
            Collider otherCollider = child.gameObject.GetComponent<Collider>();
            if (otherCollider != null)
            {
                Physics.IgnoreCollision(myCollider, otherCollider, bIgnore);
            }
        }
    }

    public void ResetMaterial()
    {
        GetComponent<MeshRenderer>().material = standardMat;
    }
}
