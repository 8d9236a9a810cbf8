/*
 * Announces a coin reward by reading the amount from the show parameters, counting the number text
 * up from zero to that amount, and writing a formatted congratulation line.
 */
using UnityEngine;
using UnityEngine.UI;

using Common;
using UI;

public class IncreaseCoinPopup : Popup
{
    public Text txtCount;
    public Text txtInfo;
    
    public override void OnShow(params object[] param)
    {
        // The first show parameter must be a boxed int; a missing parameter or any other type
        // throws here.
        int coin = (int)param[0];
        SetCoin(coin);
        
        TweenUtil.Value(0f, coin, 0.8f, LeanTweenType.linear, (value) => 
        {
            SetCoin((int)value);
        }, null);
        
        txtInfo.text = string.Format("Congratulations,\nyou got {0} coins", Service<CommonService>.Instance.FormatNumber(coin));
    }
    
    private void SetCoin(int coin)
    {
        txtCount.text = string.Format("× {0}", Service<CommonService>.Instance.FormatNumber(coin));
    }
}
