/*
 * Loads transitionScene, or the VirtualLiftPlan scene on reset; both calls use the default single
 * mode, which replaces every open scene with the loaded one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using CreativeSpore.SuperTilemapEditor;
using UnityEngine.AI;
using ComponentBind;

/// <summary>
/// Handle scene loading and transition
/// </summary>
public class ChangeScene : MonoBehaviour
{
    public string transitionScene;

    public void LoadScene()
    {
        SceneManager.LoadScene(transitionScene);
    }

    public void ResetMainScene() => SceneManager.LoadScene("VirtualLiftPlan");
}
