/*
 * Data for an AddJoystickConfig line: a crane ID and a joystick configuration string.
 */
using UnityEngine;

public class AddJoystickConfigParameter : AbstractParameter
{
    public string CraneID; 
    public string JoystickConfiguration;
 
    public AddJoystickConfigParameter() 
    {   
    }
}
