using ExitGames.Client.Photon;
using Photon.Pun;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Represents a control point on the UI that enables resizing the UI via click and drag.
/// </summary>
public class DragPointBase : DragUtil
{
    public float scaleFactor = 1.2f;

    [HideInInspector]
    public float zoomFactor = 65f;
    [HideInInspector]
    public Camera cam;
    [HideInInspector]
    public TdlpCamera mainCamera;
    [HideInInspector]
    public Vector3 directionalVector = Vector3.forward;
    [HideInInspector]
    public EventTrigger trigger;
    [HideInInspector]
    public float unitySpacing = 26.24672f;
    [HideInInspector]
    public bool isDragging;
    [HideInInspector]
    public float horizontalAngleToCamera;
    [HideInInspector]
    public GameObject resizeFromPoint;

    /// <summary>
    /// Called when script instance is being loaded.
    /// </summary>
    private void Awake()
    {
        GameObject mainCameraObj = GameObject.Find("MainCamera");
        cam = mainCameraObj.GetComponent<Camera>();
        mainCamera = mainCameraObj.GetComponent<TdlpCamera>();

        mouseDragBuffer = 4f;
        changeVertHorizontalDirectionBuffer = 30f;

        trigger = GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = gameObject.AddComponent<EventTrigger>();
        }
    }


    /// <summary>
    /// Sets up variables for resizing, also calculates the angle between the current
    /// control point's directionalVector and the camera.
    /// </summary>
    /// <param name="_directionalVector">The unit direction vector on which the UI will be resized.</param>
    public void SetDataOnPointerDown(Vector3 _directionalVector, GameObject _resizeFromPoint)
    {
        directionalVector = _directionalVector;
        resizeFromPoint = _resizeFromPoint;

        mainCamera.BlockCameraMovement(true);

        isDragging = true;
        mousePos = Input.mousePosition;
        var rotatedDirectionalVector = transform.TransformDirection(directionalVector);
        var vectorToMainCamera = mainCamera.gameObject.transform.position - transform.position;
        horizontalAngleToCamera = Vector3.Dot(rotatedDirectionalVector.normalized, vectorToMainCamera.normalized);
    }

    /// <summary>
    /// Resets some variables to be used in the next drag.
    /// </summary>
    public void SetDataPointerUp()
    {
        isDraggingLeftRight = false;
        isDraggingUpDown = false;
    }

    /// <summary>
    /// If the UI is manually resized down to where it's too small to work with, this method will resize
    /// it bigger so that the control points reappear.
    /// </summary>
    public void Resize()
    {
        float distance = Vector3.Distance(transform.position, Camera.main.transform.position) / zoomFactor;

        distance = distance > 1 ? 1f : distance;

        distance = distance < .3f ? .3f : distance;

        transform.localScale = new Vector3(distance, distance, distance);
    }

    /// <summary>
    /// If all of the rays cast by the raycast system hit something, then the child is selected.
    /// This check is used to fix an issue when one tries to drag the UI by clicking any area between
    /// the control points. When that issue occurred, the control points would get destroyed and show
    /// strange behavior.
    /// </summary>
    /// <returns>True if the child is selected, False if it isn't.</returns>
    public bool IsChildSelected()
    {
        RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(Input.mousePosition), 5000);

        foreach (RaycastHit hit in hits)
        {
            if (hit.collider.gameObject.name != transform.GetChild(0).name && hit.collider.gameObject.name.Contains("Face"))
            {
                return false;
            }
            else if (hit.collider.gameObject.name == transform.GetChild(0).name)
            {
                return true;
            }
        }

        return false;
    }
}
