using UnityEngine;

/// <summary>
/// Base of the scene singletons: Instance finds the scene's object of type T when asked.
/// </summary>
public class IXTELIXSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T mInstance;

    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<T>();
            }
            return mInstance;
        }
    }
}
