/*
 * Copies the tracking code and application identity into a GoogleAnalyticsV4 component on awake,
 * then logs events with the name used as category, action and label and a value of 1.
 */
using UnityEngine;

public class GoogleAnalytic : MonoPersistent<GoogleAnalytic>
{
    public string androidTrackingCode;
    public GoogleAnalyticsV4 googleAnalytics;

    public override void OnAwake()
    {
        googleAnalytics.androidTrackingCode = androidTrackingCode;
        googleAnalytics.productName = Application.productName;
        googleAnalytics.bundleIdentifier = Application.bundleIdentifier;
        googleAnalytics.bundleVersion = Application.version;
    }

    private void LogEvent(string eventName, long value)
    {
        googleAnalytics.LogEvent(eventName, eventName, eventName, value);
    }

    public void LogEvent(object eventName)
    {
        LogEvent(eventName.ToString(), 1);
    }

    /// <summary>
    /// The event name doubles as a PlayerPrefs key marking it as sent, so the event is logged at
    /// most once while that preference is stored.
    /// </summary>
    public void LogEventOnce(object eventName)
    {
        string eventNameStr = eventName.ToString();

        if (!PlayerPrefs.HasKey(eventNameStr))
        {
            LogEvent(eventNameStr);
            PlayerPrefs.SetInt(eventNameStr, 1);
        }
    }
}
