/*
 * Test harness that drives the humanoid each frame from controller buttons and axes through the
 * shared IXTELIXHumanoidManger singleton. It also writes the index of any pressed joystick-1
 * button to this object's TextMeshPro label. Clicking this object's collider asks the current
 * humanoid to teleport to it.
 */
using UnityEngine;
using TMPro;


public class DebuggerScript : MonoBehaviour
{
    GameObject target;

    TextMeshProUGUI testText;

    bool isWalking;
    bool isTurning;

    void Awake()
    {
        testText = GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetButton("A"))
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.WalkForward(1f);
        }
        if (Input.GetButton("B"))
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.StopWalking();
        }
        if (Input.GetButton("X"))
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.WalkForward(1f);
        }
        if (Input.GetButton("Y"))
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.StopWalking();
        }
        // The isTurning and isWalking flags make StopWalking fire once when an axis returns to
        // zero, rather than on every idle frame.
        float x = Input.GetAxis("Horizontal");
        if (x != 0)
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.Turn(x);
            isTurning = true;
        }
        else if (isTurning)
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.StopWalking();
            isTurning = false;
        }

        float y = Input.GetAxis("Vertical");
        if (y != 0)
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.Walk(y);
            isWalking = true;
        }
        else if (isWalking)
        {
            IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.humanoidMovement.StopWalking();
            isWalking = false;
        }

        // Buttons 0 to 19 are scanned; if several go down in the same frame, the label keeps the
        // highest index.
        for (int i = 0; i < 20; ++i)
        {
            if(Input.GetKeyDown("joystick 1 button "+i))
            {
                print("joystick 1 button " + i);
                testText.text = "joystick 1 button " + i;
            }
        }
    }

    void OnMouseDown()
    {
        target = IXTELIXSingleton<IXTELIXHumanoidManger>.Instance.GetHumanoid();
        // SendMessage passes this object as the seat; DontRequireReceiver means nothing happens if
        // no component on the humanoid handles TeleportToSeat.
        target.SendMessage("TeleportToSeat", gameObject, SendMessageOptions.DontRequireReceiver);
    }


}
