/*
 * Derives from AbstractParameter and adds no members beyond an empty public constructor.
 */
using UnityEngine;

public class LoadBoothImageCommand : AbstractParameter
{
    public LoadBoothImageCommand()
    {
        
    }
    
}
