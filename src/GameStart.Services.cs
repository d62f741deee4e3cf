using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static partial class GameStart
{
    /// <summary>The platform services' panels: real name, underage notice, activation key, ads.</summary>
    static void BuildServices(UIManager uiM, GameObject gen)
    {
    }

    /// <summary>The licence checks that run once the title is open.</summary>
    static void RunLaunchChecks()
    {
    }
}
