/*
 * Blocks one walking direction while a trigger on the humanoid touches an object tagged
 * HumanoidCollidable. Each instance guards one side, set by colliderDirection, and writes the
 * matching CanWalk flag on the shared humanoidMovement.
 */
using UnityEngine;

public class HumanoidCollider : MonoBehaviour
{
    public enum ColliderDirection
    {
        FRONT,
        BACK,
        LEFT,
        RIGHT
    }
    /// <summary>
    /// Side this trigger guards; it decides which flag the enter and exit handlers change.
    /// </summary>
    [SerializeField] public ColliderDirection colliderDirection;

    /// <summary>
    /// On entering, clears that side's flag and then stops any walking in progress, whichever side
    /// was hit.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "HumanoidCollidable")
        {
            var hm = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement;
            switch (colliderDirection)
            {
                case ColliderDirection.FRONT:
                    {
                        hm.CanWalkForward = false;
                        break;
                    }
                case ColliderDirection.BACK:
                    {
                        hm.CanWalkBackward = false;
                        break;
                    }
                case ColliderDirection.LEFT:
                    {
                        hm.CanWalkLeft = false;
                        break;
                    }
                case ColliderDirection.RIGHT:
                    {
                        hm.CanWalkRight = false;
                        break;
                    }
            }
            hm.StopWalking();
        }
    }

    /// <summary>
    /// On leaving, sets the flag back to true, but calls nothing to restart walking.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "HumanoidCollidable")
        {
            var hm = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement;
            switch (colliderDirection)
            {
                case ColliderDirection.FRONT:
                    {
                        hm.CanWalkForward = true;
                        break;
                    }
                case ColliderDirection.BACK:
                    {
                        hm.CanWalkBackward = true;
                        break;
                    }
                case ColliderDirection.LEFT:
                    {
                        hm.CanWalkLeft = true;
                        break;
                    }
                case ColliderDirection.RIGHT:
                    {
                        hm.CanWalkRight = true;
                        break;
                    }
            }
        }
    }
}
