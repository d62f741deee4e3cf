using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static partial class GameStart
{
    /// <summary>The office extras: boss look, items, loot box, records, ranking, TV, settings, info panels.</summary>
    static void BuildOffice(UIManager uiM, GameObject gen)
    {
    }
}
