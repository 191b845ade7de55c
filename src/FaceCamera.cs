using UnityEngine;

public class FaceCamera : MonoBehaviour
{
    private float zoomFactor = 30f;//variable to zoom in - out camera distance when text exceed.
    public bool bResize;//boolean check if object needs resizing.    

    // Use this for initialization
    void Start()
    {

        UpdateView();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateView();
    }

    //always face camera
    public void UpdateView()
    {
        if (Camera.main != null)
        {
            gameObject.transform.LookAt(gameObject.transform.position + Camera.main.transform.rotation *
                Vector3.forward, Camera.main.transform.rotation * Vector3.up);
        }
    }
}
