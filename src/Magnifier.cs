/*
 * Shows a magnifying view while the mouse is held on this object's collider. Pressing activates
 * the container, dragging moves its first child to the point the pointer ray hits on a
 * Magnify-tagged object, and releasing hides the container again.
 */
using UnityEngine;

public class Magnifier : MonoBehaviour
{
    public GameObject magnifyingContainer;
    Transform renderQuad;
    private void Awake()
    {
        // Requires magnifyingContainer to be assigned and to have at least one child before Awake
        // runs.
        renderQuad = magnifyingContainer.transform.GetChild(0);
    }

    private void OnMouseDown()
    {
        magnifyingContainer.SetActive(true);
    }

    private void OnMouseDrag()
    {
        Vector3 worldTargetPos = FindWorldPosition();

        renderQuad.position = worldTargetPos;
        // Offsets the quad 0.01 along its own backward axis so it does not sit exactly on the hit
        // surface.
        renderQuad.Translate(Vector3.back * 0.01f);
    }

    private void OnMouseUp()
    {
        magnifyingContainer.SetActive(false);
    }

    public Vector3 FindWorldPosition()
    {
        // The ray reaches 10 units. RaycastAll gives no ordering, so the first tagged hit in the
        // array wins.
        RaycastHit[] hits = Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition), 10);

        foreach(RaycastHit hit in hits)
        {
            if (hit.collider.gameObject.tag == "Magnify")
            {
                return new Vector3(hit.point.x, hit.point.y, hit.point.z);
            }
        }
        // Returned when nothing tagged is hit, which moves the quad far out to 999 on each axis.
        return new Vector3(999,999,999);
    }

    public void ActivateAndView(Vector3 position)
    {
        if (!magnifyingContainer.activeSelf)
        {
            magnifyingContainer.SetActive(true);
        }
        renderQuad.position = position;
        renderQuad.Translate(Vector3.back * 0.01f);
    }

    public void DeActivate()
    {
        magnifyingContainer.SetActive(false);
    }
}
