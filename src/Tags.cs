using UnityEngine;


/// <summary>
/// Class to hold constant values for all the tags.
/// </summary>
public class Tags
{
    public const string REMOVE_FROM_BOUNDS = "Remove From Bounds";
}
