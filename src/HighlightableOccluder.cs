/*
 * On start, switches this object's Highlighter into occluder mode.
 */
using HighlightingSystem;
using UnityEngine;

public class HighlightableOccluder : MonoBehaviour {

    void Start() {

        this.GetComponent<Highlighter>().OccluderOn();

    }
}
