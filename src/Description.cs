/*
 * Stores one free-text description string on the GameObject it is attached to.
 */
using UnityEngine;

public class Description : MonoBehaviour
{

    public string description;
}
