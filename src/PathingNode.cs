/*
 * Stores two GameObject links, closestNode1 and closestNode2, and has no behaviour of its own.
 */
using TMPro;
using UnityEngine;

public class PathingNode : MonoBehaviour {
    public GameObject closestNode1;
    public GameObject closestNode2;

    private void Awake() {
    }
}
