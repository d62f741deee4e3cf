using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static partial class GameStart
{
    /// <summary>The staff room, talks and the park.</summary>
    static void BuildStaff(UIManager uiM, GameObject gen)
    {
    }
}
