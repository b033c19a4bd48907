/*
 * Logs an impression event with its sort and position each time its object is enabled.
 */
using UnityEngine;

public class Impression : MonoBehaviour
{
    public string sort;
    public string position;

    void OnEnable()
    {
        GarvotroAnalyticsManager.DesignEvent(GarvotroLogType.GarvotroSdk, sort, "impression", position, false, "");
    }
}
