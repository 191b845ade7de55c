/*
 * Data for an AddBoomMode line: crane ID, code and description strings.
 */
using UnityEngine;

public class AddBoomModeParameter : AbstractParameter
{
    public string CraneID;
    public string Code;
    public string Description;
    public AddBoomModeParameter() 
    {   
    }
}
