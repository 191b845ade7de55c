using UnityEngine;



#if UNITY_ANDROID
using UnityEngine.Android;

public class MobilePermissionsRequest : MonoBehaviour
{
    GameObject dialog = null;

    void Start()
    {

    }

    void OnGUI()
    {

    }

}
#endif
