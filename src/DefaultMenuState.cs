/*
 * Shows or hides this object at Awake according to isMenuOn.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefaultMenuState : MonoBehaviour
{
    public bool isMenuOn;
    void Awake()
    {
        gameObject.SetActive( isMenuOn);
    }
   
}
