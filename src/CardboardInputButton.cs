/*
 * Lets on-screen buttons walk the avatar. Each instance maps a press and a release to one movement
 * command on the humanoid manager's humanoidMovement. Release defaults to STOP, so a hold-to-walk
 * button only needs its press direction set.
 */
using UnityEngine;

public class CardboardInputButton : MonoBehaviour {

    public enum Movement { FORWARD, BACK, LEFT, RIGHT, STOP };

    /// <summary>
    /// Chosen in the inspector; FORWARD is the default because it is the first enum value.
    /// </summary>
    public Movement onPressMovement;
    public Movement onReleaseMovement = Movement.STOP;

    public void ButtonPress()
    {
        switch(onPressMovement)
        {
            case Movement.FORWARD:
                // Every walk command passes the same value 1, and STOP calls StopWalking instead.
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.WalkForward(1);
                break;
            case Movement.BACK:
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.WalkBackward(1);
                break;
            case Movement.LEFT:
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.WalkLeft(1);
                break;
            case Movement.RIGHT:
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.WalkRight(1);
                break;
            case Movement.STOP:
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.StopWalking();
                break;
        }
    }

    public void ButtonRelease()
    {
        // Mirrors ButtonPress using onReleaseMovement, so a release can also start a walk, for
        // example with STOP on press and FORWARD on release.
        switch (onReleaseMovement)
        {
            case Movement.FORWARD:
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.WalkForward(1);
                break;
            case Movement.BACK:
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.WalkBackward(1);
                break;
            case Movement.LEFT:
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.WalkLeft(1);
                break;
            case Movement.RIGHT:
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.WalkRight(1);
                break;
            case Movement.STOP:
                IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.StopWalking();
                break;
        }
    }



}
