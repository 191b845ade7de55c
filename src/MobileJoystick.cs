/*
 * Holds the two stick references, records the object's starting rotation in rotY and rotX, and
 * hides both sticks at start. In debug mode it prints the left stick's values each physics step.
 */
using UnityEngine;
using TMPro;

public class MobileJoystick : MonoBehaviour
{
    // Debug
    public bool DebugOn = false;

    [Header("Joy Sticks")]
    public Joystick LeftStick;
    public Joystick RightStick;

    private float rotY;
    private float rotX;

    [Header("Other Scripts")]
    public TextMeshProUGUI debugTextOutput;
    public Canvas ourCanvas;

    [Header("Cardboard Camera")]
    public Transform cardboardCamera;

    bool bHelpMessagePending = false;

    public float mouseSensitivity = 100f;
    public float clampAngle = 80f;

    void Start()
    {
        Vector3 rot = transform.localRotation.eulerAngles;
        rotY = rot.y;
        rotX = rot.x;

        LeftStick.gameObject.SetActive(false);
        RightStick.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        // Needs debugTextOutput set; the text shows vertical then horizontal, for example "V: 0.5
        // H: -1".
        if (DebugOn)
        {
            if (null != debugTextOutput)
            {
                debugTextOutput.gameObject.SetActive(true);
                debugTextOutput.text = "V: " + LeftStick.Vertical
                                             + " H: " + LeftStick.Horizontal;
            }
        }
    }
}
