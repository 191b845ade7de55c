using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CameraMovement : MonoBehaviour {

    private Vector3 mousePos = new Vector3(0, 0);
    public float mouseDragBuffer = 20f;//the buffer need for the mouse drag to allow user have more leverage over the camera movement.
    public float speed = 2.0f;//camera move speed.
    private EventTrigger trigger;//variable to contain the EventTigger component.
    public Toggle camereMode; //variable to be assign in the editor to contain the the toggle component.

    //boundaries of the camera movement rotation on x and y axis.
    public float minX = -360f;
    public float maxX = 360f;
    public float minY = -45f;
    public float maxY = 45f;

    //camera sensitive for x and y axis.
    public float sensX = 100f;
    public float sensY = 100f;


    // Update is called once per frame
    void Update () {

        if (!camereMode.isOn)//first check if the button is toggle ON.
            return;//then return if the condition false.

        MoveCamera();//other wise let the camera move!.
        RotateCamera(); //let the camera rotate.
    }

    /// <summary>
    /// Method to move camera.
    /// </summary>
    private void MoveCamera()
    {

        if (Input.GetMouseButtonDown(1)) //if-conditional statement to check if the right mouse button is pressed down.
        //storing the last recorded mouse location within the buffer.
            mousePos = Input.mousePosition;

        if (Input.GetMouseButton(1)) //if-conditional statement to check if right mouse button is held when iconButton is toggled ON.
        {
            //set of if-statement condition to check if the mouse is dragged outside of the buffer.
            if (IsDragUp())
            {
                transform.Translate(Vector3.up * speed * Time.deltaTime);
                mousePos = Input.mousePosition; //then reset the mouse location buffer.
             }
             else if (IsDragDown())
             {
                transform.Translate(Vector3.down * speed * Time.deltaTime);
                mousePos = Input.mousePosition; //then reset the mouse location buffer.
             }

             if (IsDragLeft())
             {
                transform.Translate(Vector3.left * speed *Time.deltaTime);
                mousePos = Input.mousePosition; //then reset the mouse location buffer.
             }
             else if (IsDragRight())
             {
                transform.Translate(Vector3.right * speed *Time.deltaTime);
                mousePos = Input.mousePosition; //then reset the mouse location buffer.
             }         

        }
    }

    /// <summary>
    /// Method to rotate camera.
    /// </summary>
    private void RotateCamera()
    {
        if (Input.GetMouseButtonDown(0)) //storing the left press's mouse location within the buffer.
            mousePos = Input.mousePosition;

        if (Input.GetMouseButton(0)) //extra invidual checker to allow camera rotation.
        {
            float addBuffer = 20;

            if (IsDragUp(addBuffer))
            {
                transform.Translate(transform.up * -Input.GetAxis("Mouse Y") * sensY, Space.World);
            }
            else if (IsDragDown(addBuffer))
            {
                transform.Translate(transform.up * -Input.GetAxis("Mouse Y") * sensY, Space.World);
            }

            if (IsDragLeft(addBuffer))
            {
                transform.RotateAround(Vector3.zero, Vector3.up, sensX * Time.deltaTime);
                mousePos = Input.mousePosition; //then reset the mouse location buffer.
            }
            else if (IsDragRight(addBuffer))
            {
                transform.RotateAround(Vector3.zero, Vector3.down, sensX * Time.deltaTime);
                mousePos = Input.mousePosition; //then reset the mouse location buffer.
            }

        }
    }

    /// <summary>
    /// Method to check if mouse moves passed mouse drag buffer going up with increased buffer.
    /// </summary>
    /// <returns> return true if it is outside, other wise return false. </returns>
    private bool IsDragUp(float add = 0)
    {
        if (Input.mousePosition.y > mousePos.y + mouseDragBuffer + add)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Method to check if mouse moves passed mouse drag buffer going down with increased buffer.
    /// </summary>
    /// <returns> return true if it is outside, other wise return false. </returns>
    private bool IsDragDown(float add = 0)
    {
        if (Input.mousePosition.y < mousePos.y - mouseDragBuffer - add)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Method to check if mouse moves passed mouse drag buffer going rightwards with increased buffer.
    /// </summary>
    /// <returns> return true if it is outside, other wise return false. </returns>
    private bool IsDragLeft(float add = 0)
    {
        if (Input.mousePosition.x > mousePos.x + mouseDragBuffer + add)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Method to check if mouse moves passed mouse drag buffer leftwards with increased buffer.
    /// </summary>
    /// <returns> return true if it is outside, other wise return false. </returns>
    private bool IsDragRight(float add = 0)
    {
        if (Input.mousePosition.x < mousePos.x - mouseDragBuffer - add)
            return true;
        else
            return false;
    }
}
