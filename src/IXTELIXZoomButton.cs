/*
 * Forwards zoomValue to the scene's TdlpCamera, which Start finds, each time the button is
 * pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class IXTELIXZoomButton : MonoBehaviour
{
    public float zoomValue;

    TdlpCamera mCamera;

    void Start()
    {
        mCamera = FindObjectOfType(typeof(TdlpCamera)) as TdlpCamera;
    }


   
   
    void OnButtonDown()
    {
        mCamera.Zoom(zoomValue);
    }
}
