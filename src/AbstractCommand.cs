using UnityEngine;

/// <summary>
/// Base of every command run through the Commander.
/// </summary>
public abstract class AbstractCommand : Object
{
    protected AbstractParameter mParameters;

    protected AbstractCommand(AbstractParameter aParameters)
    {
        mParameters = aParameters;
    }

    public virtual void Execute()
    {
    }

    public virtual void Undo()
    {
    }
}
