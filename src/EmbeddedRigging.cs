/*
 * Keeps a scene-wide instance, the last to run Awake, whose prefabs GetRigging matches
 * case-insensitively against a rigging URL.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmbeddedRigging : MonoBehaviour
{
    public List<GameObject> embeddedPrefabs;
    static EmbeddedRigging mInstance;

    public static EmbeddedRigging Instance {
        get {
            return mInstance;
        }
    }

	void Awake ()
	{
        mInstance = this;
	}
	
    public GameObject GetRigging(string aRiggingURL)
    {
        string aRigging = aRiggingURL.ToLower();
        for(int i = 0; i < embeddedPrefabs.Count; ++i)
        {
            GameObject entry = embeddedPrefabs[i];
            // The first non-null listed prefab whose name plus .unity3d appears in the URL wins,
            // so Path/Hook.UNITY3D matches Hook.
            if(entry != null && aRigging.Contains(entry.name.ToLower() + ".unity3d"))
            {
                return entry;
            }
        }
        return null;
    }
}
