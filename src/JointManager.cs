/*
 * Builds a rope at startup. Awake makes a capsule under the jobsite, sizes and places it from the
 * two ends of a named LineRenderer, hangs it by a CharacterJoint from a kinematic Rigidbody added
 * to a named load line, then reparents it there. The other methods prepare this object's collider
 * hierarchy with gravity-free rigidbodies, JointCreators or JointCreators aimed at a load line,
 * and a coroutine removes every JointCreator after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JointManager : MonoBehaviour
{
    void Awake()
    {
        CreateLoadLine();
    }

    /// <summary>
    /// A capsule's height is twice its Y scale, so a Y scale of half the distance spans the whole
    /// line: ends 4 units apart give a scale of 2 and a height of 4. The centre is then lowered by
    /// half the distance in the jobsite's local space, so with an unscaled parent its top sits at
    /// the first point.
    /// </summary>
    void CreateLoadLine()
    {
        GameObject _rope = GameObject.CreatePrimitive(PrimitiveType.Capsule);
        _rope.transform.parent = IXTELIXSingleton<IXTELIXSceneManager>.Instance.jobsite.transform;

        LineRenderer _lineRenderer = GameObject.Find("1032_1").GetComponent<LineRenderer>();

        _rope.transform.position = _lineRenderer.GetPosition(0);
        float _distance = Vector3.Distance(_lineRenderer.GetPosition(0), _lineRenderer.GetPosition(1));
        Vector3 _scale = _rope.transform.localScale;
        _rope.transform.localScale = new Vector3(0.1f, _distance / 2, 0.1f);

        Vector3 _temp = _rope.transform.localPosition;
        _rope.transform.localPosition = new Vector3(_temp.x, _temp.y - (_distance / 2), _temp.z);

        GameObject _loadLine = GameObject.Find("969");
        Rigidbody _loadLineRigidbody = _loadLine.AddComponent<Rigidbody>();
        _loadLineRigidbody.useGravity = false;
        // Kinematic, so the joint anchors to it without physics moving the load line.
        _loadLineRigidbody.isKinematic = true;

        _rope.AddComponent<Rigidbody>();
        CharacterJoint _ropeJoint = _rope.AddComponent<CharacterJoint>();
        _ropeJoint.connectedBody = _loadLineRigidbody;
        _rope.transform.parent = _loadLine.transform;
    }

    /// <summary>
    /// Waits 0.1 s, then destroys every active JointCreator component in the scene, leaving their
    /// GameObjects in place.
    /// </summary>
    IEnumerator DestroyJointCreator()
    {
        yield return new WaitForSeconds(0.1f);

        JointCreator[] _jointCreators = FindObjectsOfType<JointCreator>();

        foreach (JointCreator _joint in _jointCreators)
        {
            Destroy(_joint);
        }
    }

    // Search for Critical Objects and add joints to them
    void SearchAndAddJoints()
    {
        // Search Load line and add them
        GameObject _loadLine = GameObject.Find("1033");
        Rigidbody _loadLineRigidbody = _loadLine.AddComponent<Rigidbody>();
        _loadLineRigidbody.useGravity = false;

        SetupRigidBodies(transform);
        SetupJoints(transform);
    }

    /// <summary>
    /// Walks the hierarchy recursively, and each descendant with a Collider gets a gravity-free
    /// Rigidbody.
    /// </summary>
    void SetupRigidBodies(Transform parent)
    {
        foreach (Transform children in parent)
        {
            Collider _collider = children.gameObject.GetComponent<Collider>();

            if (_collider != null)
            {
                Rigidbody _rb = _collider.gameObject.AddComponent<Rigidbody>();
                _rb.useGravity = false;
            }

            if (children.childCount > 0)
            {
                SetupRigidBodies(children);
            }
        }
    }

    void SetupJoints(Transform parent)
    {
        foreach (Transform children in parent)
        {
            Collider _collider = children.gameObject.GetComponent<Collider>();

            if (_collider != null)
            {
                _collider.gameObject.AddComponent<JointCreator>();
            }

            if (children.childCount > 0)
            {
                SetupJoints(children);
            }
        }
    }

    // search and add joints to it
    void SearchAndAddJointsToLoad()
    {
        GameObject _loadLine = GameObject.Find("1033");

        if (_loadLine != null)
        {
            _loadLine.AddComponent<Rigidbody>();

            // Visits only the direct children, unlike the recursive setup methods.
            foreach (Transform children in transform)
            {
                Collider _collider = children.gameObject.GetComponent<Collider>();

                if (_collider != null)
                {
                    JointCreator _jointCreator = _collider.gameObject.AddComponent<JointCreator>();
                    _jointCreator.target = _loadLine;
                }
            }
        }
    }
}
