/*
 * Holds a SelectCraneParameter, but its Execute is empty and skips the base step, so running it
 * changes nothing here.
 */
using UnityEngine;

/// <summary>
/// Sets the current crane
/// </summary>
public class SetCurrentCraneCommand : AbstractCommand
{
    private SelectCraneParameter mSettings;

    public SetCurrentCraneCommand(AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        mSettings = aObjectSettings as SelectCraneParameter;
    }

    public override void Execute()
    {
    }
}
