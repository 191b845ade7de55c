/*
 * Button targets that destroy this whole object or flip another object's active state.
 */
using UnityEngine;

public class FloatingScreenActions : MonoBehaviour
{
    public GameObject toggleScreenObj;
    public void DeleteFloatingMenu()
    {
        Destroy(gameObject);
    }

    public void ToggleScreen()
    {
        toggleScreenObj.SetActive(!toggleScreenObj.activeSelf);
    }
}
