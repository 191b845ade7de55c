/*
 * Has no state or behaviour beyond an empty constructor and does not derive from AbstractCommand.
 */
using UnityEngine;

public class GetCommandsFromFileCommand
{
    public GetCommandsFromFileCommand()
    {
    }
}
