using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the commands and keeps them as history. Instance is never null: one is created when the scene has none.
/// </summary>
public class Commander : MonoBehaviour
{
    private static Commander mInstance;
    private List<AbstractCommand> mCommands = new List<AbstractCommand>();

    public static Commander Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<Commander>();
                if (mInstance == null)
                {
                    mInstance = new GameObject("Commander").AddComponent<Commander>();
                }
            }
            return mInstance;
        }
    }

    public void ExecuteCommand(AbstractCommand aCommand)
    {
        aCommand.Execute();
        mCommands.Add(aCommand);
    }

    public void ExecuteCommandList(List<AbstractCommand> aCommands)
    {
        aCommands.ForEach(ExecuteCommand);
    }

    public void ClearCommands()
    {
        mCommands.Clear();
    }
}
