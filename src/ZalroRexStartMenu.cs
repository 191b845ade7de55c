/*
 * Loads the scene named in sceneToLoad in single mode, closing all other open scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ZalroRexStartMenu : MonoBehaviour
{

    public string sceneToLoad = "ZalroRex";
    void LoadZalroRex()
    {
        SceneManager.LoadScene(sceneToLoad, LoadSceneMode.Single);
    }

}
