/*
 * Rate prompt: showing it logs an analytics event and increments the setting service's popup
 * counter, while Rate logs a click, records it, opens this app's store page through a market URL
 * and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

using UI;

public class RatePopup : Popup
{
    public override void OnShow(params object[] param)
    {
        MonoPersistent<GoogleAnalytic>.Instance.LogEvent(AnalyticEventDefine.ShowRate);
        Service<SettingService>.Instance.IncreaseRatePopupCount();
    }
    
    public void Rate()
    {
        MonoPersistent<GoogleAnalytic>.Instance.LogEvent(AnalyticEventDefine.ClickRate);
        Service<SettingService>.Instance.ClickRate();
        
        Application.OpenURL(string.Format("market://details?id={0}", Application.bundleIdentifier));
        Close();
    }
}
