using UnityEngine;

/// <summary>
/// On a camera: switches it between perspective and orthographic, and keeps its orthographic size.
/// </summary>
public class PerspectiveSwitcher : MonoBehaviour
{
    public float orthographicSize = 50f;

    private Camera mCamera;

    public bool IsOrtho
    {
        get { return GetCamera().orthographic; }
    }

    public void StartSwitch()
    {
        Camera lCamera = GetCamera();
        lCamera.orthographicSize = orthographicSize;
        lCamera.orthographic = !lCamera.orthographic;
    }

    public void UpdateOrthographicMatrix(float aSize)
    {
        orthographicSize = aSize;
        GetCamera().orthographicSize = aSize;
    }

    private Camera GetCamera()
    {
        if (mCamera == null)
        {
            mCamera = GetComponent<Camera>();
        }
        return mCamera;
    }
}
