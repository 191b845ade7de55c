/*
 * Execute only runs the base command behaviour; the parameter just goes to the base constructor.
 */
using UnityEngine;

public class EditIncrementCommand : AbstractCommand
{
   
    public EditIncrementCommand(AbstractParameter aParam) : base(aParam)
    {
        
    }

    public override void Execute()
    {
        base.Execute();
           
    }
}
