// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV4), the analytics service: it prints
// each event it would send and keeps it in sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public string androidTrackingCode, productName, bundleIdentifier, bundleVersion;
    public readonly List<string> sent = new List<string>();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        string hit = eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value;
        sent.Add(hit);
        Debug.Log("Analytics " + androidTrackingCode + ": " + hit);
    }
}
