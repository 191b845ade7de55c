/*
 * After a short delay, moves parentContainer once to the camera's height, then checks every frame
 * how far the main camera sits from its local origin. While it is off-centre, a recenter prompt is
 * shown. Once it is centred, the code asks GameStateManager to switch to COMPANY_LOGIN.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OculusCenteredCheck : MonoBehaviour
{
    public Transform parentContainer;
    Transform centerEye;

    float offset = 0.08f;

    public Text warningText;
    [HideInInspector]
    public bool showText;
    bool heightSet;

    private void Awake()
    {
        centerEye = Camera.main.transform;
        StartCoroutine(SetHeight());
    }

    IEnumerator SetHeight()
    {
        // Until this wait ends, heightSet stays false and Update skips the check, so the game
        // state cannot change during the first 0.25 seconds.
        yield return new WaitForSeconds(0.25f);

        heightSet = true;
        parentContainer.position = new Vector3(parentContainer.position.x, centerEye.transform.position.y, parentContainer.position.z);
    }

    private void Update()
    {
        if (heightSet)
            CheckCenterEyePosition();
    }

    private void CheckCenterEyePosition()
    {
        Vector3 centerEyeLocalPosition = centerEye.localPosition;

        showText = false;

        // With an offset of 0.08, a camera local x of 0.1 or -0.1 shows the prompt, while 0.05
        // does not.
        showText = Mathf.Abs(centerEyeLocalPosition.x) > offset || showText;
        showText = Mathf.Abs(centerEyeLocalPosition.x) > offset || showText;
        showText = Mathf.Abs(centerEyeLocalPosition.x) > offset || showText;

        if (showText)
        {
            warningText.text = showText ? "Please hold Oculus button to recenter camera" : "";
        }
        else
        {
            // This runs on every frame while the camera is centred, so SetGamestate is called
            // repeatedly rather than once.
            IXTELIXSingleton<GameStateManager>.Instance.SetGamestate(GameStateManager.GameState.COMPANY_LOGIN);
        }

    }

}
