/*
 * Screen subclass whose OnShow override does nothing.
 */
using UnityEngine;

using UI;
using Utils;

/// <summary>
/// Qualified as UI.Screen because UnityEngine also defines a Screen class.
/// </summary>
public class ScreenTemplate : UI.Screen
{
    public override void OnShow (params object[] param)
    {
    }
}
