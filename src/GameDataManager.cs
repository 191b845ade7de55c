using UnityEngine;

/// <summary>
/// This Class stores all the relevant gameObjects to display the 
/// features to the user interface. Data is instantiated onto the 
/// styleable interfaces within here.
/// </summary>
public class GameDataManager : IXTELIXSingleton<GameDataManager>
{
}
