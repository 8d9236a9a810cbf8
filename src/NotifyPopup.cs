/*
 * Shows its first argument as the message; that argument must be a string.
 */
using UnityEngine.UI;

using UI;

public class NotifyPopup : Popup
{
    public Text txtMessage;

    public override void OnShow(params object[] param)
    {
        txtMessage.text = (string)param[0];
    }
}
