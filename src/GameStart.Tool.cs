using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static partial class GameStart
{
    /// <summary>The portrait tool scene.</summary>
    static void BuildTool(bool withGame)
    {
    }
}
