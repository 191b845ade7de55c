/*
 * Welds this object to whatever it keeps touching. On each collision-stay with an object not yet
 * recorded, it adds a FixedJoint here and connects it to that object's Rigidbody, which is created
 * if missing and has gravity switched off. Each partner is recorded once, and a pair already
 * joined from the other side is skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class JointCreator : MonoBehaviour
{
    public List<GameObject> connectedObjects = new List<GameObject>();

    public GameObject target;

    bool bHasLoadJoint;

    void Awake()
    {

    }

    void OnCollisionStay(Collision collision)
    {
        if (connectedObjects.Find(x => x == collision.gameObject) == null && !CheckForActiveJoints(collision.gameObject))
        {
            FixedJoint _fixedJoint = gameObject.AddComponent<FixedJoint>();
            Rigidbody _rb = collision.gameObject.GetComponent<Rigidbody>();
            if (_rb == null)
            {
                _rb = collision.gameObject.AddComponent<Rigidbody>();
            }
            _rb.useGravity = false;
            _fixedJoint.connectedBody = collision.gameObject.GetComponent<Rigidbody>();

            // add to collided objects list
            connectedObjects.Add(collision.gameObject);
        }
    }

    /// <summary>
    /// True when the other object's JointCreator already lists this one, so each touching pair gets
    /// one joint rather than two.
    /// </summary>
    bool CheckForActiveJoints(GameObject obj)
    {
        JointCreator _jointCreator = obj.GetComponent<JointCreator>();

        if (_jointCreator != null)
        {
            if (_jointCreator.connectedObjects.Find(x => x == gameObject) != null)
            {
                return true;
            }
        }

        return false;
    }
}
