/*
 * Holds one floating menu that acts on whichever screen ConnectFloatingMenu last assigned.
 * LaunchFloatingMenu shows the menu at that screen's anchor point and wires its LookAtButton
 * children to send their messages to this object. The public actions then turn the screen in
 * half-degree steps or change its scale. The target fields are filled in by other components, so
 * these actions expect a screen to have been hovered first.
 */
using UnityEngine;

public class FloatingMenuManager : MonoBehaviour
{
    [HideInInspector]
    public Transform targetScreen, targetScreenToRotate;

    [HideInInspector]
    public GameObject floatingMenuContainer;

    [HideInInspector]
    public Transform floatingMenuAnchorPoint;


    private void Awake()
    {
        // The first child is taken as the menu container, so the manager needs at least one child.
        floatingMenuContainer = transform.GetChild(0).gameObject;
    }


    public void LaunchFloatingMenu()
    {
        floatingMenuContainer.SetActive(true);
        foreach (Transform child in floatingMenuContainer.transform)
        {
            LookAtButton tempButton = child.gameObject.GetComponent<LookAtButton>();
            if (tempButton != null)
            {
                // Each LookAtButton child sends to this manager, so their messages reach the
                // methods of this component.
                tempButton.target = gameObject;
            }
        }
        transform.position = floatingMenuAnchorPoint.position;
    }

    public void CloseFloatingMenu()
    {
        floatingMenuContainer.SetActive(false);
    }

    public void RotateScreenLeft()
    {
        // The anchor's world pose is saved and restored, so turning the screen, which may be the
        // anchor's parent, leaves the menu anchor where it was.
        Vector3 tempPos = floatingMenuAnchorPoint.position;
        Quaternion tempRot = floatingMenuAnchorPoint.rotation;
        targetScreenToRotate.Rotate(Vector3.up * -0.5f);
        floatingMenuAnchorPoint.position = tempPos;
        floatingMenuAnchorPoint.rotation = tempRot;
    }

    public void RotateScreenRight()
    {
        Vector3 tempPos = floatingMenuAnchorPoint.position;
        Quaternion tempRot = floatingMenuAnchorPoint.rotation;
        targetScreenToRotate.Rotate(Vector3.up * 0.5f);
        floatingMenuAnchorPoint.position = tempPos;
        floatingMenuAnchorPoint.rotation = tempRot;
    }

    public void ZoomIn()
    {
        float zoomVal = 0.01f;
        Vector3 currScale = targetScreen.localScale;

            // Adds 0.01 to x and y and forces z to 1; for example, scale (1, 1, 1) becomes (1.01,
            // 1.01, 1).
            targetScreen.localScale = new Vector3(currScale.x + zoomVal, currScale.y + zoomVal, 1f);
     
    }

    public void ZoomOut()
    {
        float zoomVal = -0.01f;
        Vector3 currScale = targetScreen.localScale;

            // Subtracts 0.01 from x and y per call, so 100 calls starting from 1 bring both to 0.
            targetScreen.localScale = new Vector3(currScale.x + zoomVal, currScale.y + zoomVal, 1f);
     
    }

    public void DeleteScreen()
    {
        transform.position = floatingMenuAnchorPoint.position;
    }
}
