using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static partial class GameStart
{
    /// <summary>The screens of the core loop: company name, office, questions, projects, reports, growth, career end.</summary>
    static void BuildCoreLoop(UIManager uiM, GameObject gen)
    {
    }
}
