/*
 * Popup subclass that only overrides OnShow, with an empty body.
 */
using UnityEngine;

using UI;
using Utils;

public class PopupTemplate : Popup
{
    /// <summary>
    /// Any arguments passed in param are ignored.
    /// </summary>
    public override void OnShow (params object[] param)
    {
    }
}
