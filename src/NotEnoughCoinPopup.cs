/*
 * Starts its video icon with 2000 when shown, and offers a handler that closes this popup before
 * opening the shop popup.
 */
using UnityEngine;
using UnityEngine.UI;

using Common;
using UI;

public class NotEnoughCoinPopup : Popup
{
    public VideoIcon videoIcon;
    
    public override void OnShow(params object[] param)
    {
        videoIcon.OnShow(2000);
    }
    
    public void OpenShop()
    {
        Close();
        
        UIController.Instance.ShowPopup<ShopPopup>(null, new object[0]);
    }
}
