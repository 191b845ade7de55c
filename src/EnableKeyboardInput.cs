/*
 * Provides mouse enter and exit handlers whose bodies are empty.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnableKeyboardInput : MonoBehaviour
{
    public void MouseEnter()
    {
    
    }

    public void MouseExit()
    {
    }
}
