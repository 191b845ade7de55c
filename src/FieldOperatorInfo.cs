/*
 * Places this HUD object in front of the chest target at head height, turned by yaw only, and only
 * while the game state is START_GAME; the sibling CHMenuManager's menus are switched on first.
 */
using TPose;
using UnityEngine;

public class FieldOperatorInfo : MonoBehaviour
{
    public GameObject menusContainer;
    public Transform headTarget;
    public Transform chestTarget;
    public float distanceInFront;

    void UpdateHUDLocation()
    {
        if (IXTELIXSingleton<GameStateManager>.Instance.currentGameState != GameStateManager.GameState.START_GAME)
        {
            return;
        }

        GetComponent<CHMenuManager>().SetMenusActive();
        transform.rotation = chestTarget.rotation;
        transform.position = chestTarget.position;
        // Translate works in local space by default, so this moves along the chest's facing before
        // the tilt is removed.
        transform.Translate(Vector3.forward * distanceInFront);
        // Zeroes pitch and roll so the panel stays upright whatever the chest's tilt.
        transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
        transform.position = new Vector3(transform.position.x, headTarget.position.y, transform.position.z);
    }
}
