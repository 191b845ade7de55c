/*
 * A MonoBehaviour whose Start and Update do no work, so adding it to an object has no run-time
 * effect.
 */
using UnityEngine;

public class SyncVars : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
