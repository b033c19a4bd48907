/*
 * Copies Adjust's attribution data into a serializable class so Unity can store or show it.
 */
using UnityEngine;
using com.adjust.sdk;

[System.Serializable]
public class GarvotroAdjustAttribution
{
    /// <summary>
    /// These marked public fields are the ones Unity serializes for this class.
    /// </summary>
    [SerializeField]
    public string trackerToken = "";
    [SerializeField]
    public string adgroup = "";
    [SerializeField]
    public string creative = "";
    [SerializeField]
    public string adid = "";
    [SerializeField]
    public string clickLabel = "";
    [SerializeField]
    public string network = "";
    [SerializeField]
    public string trackerName = "";


    /// <summary>
    /// Requires a non-null attribution and copies its seven values one to one.
    /// </summary>
    public GarvotroAdjustAttribution(AdjustAttribution attribution)
    {
        trackerToken = attribution.trackerToken;
        adgroup = attribution.adgroup;
        creative = attribution.creative;
        adid = attribution.adid;
        clickLabel = attribution.clickLabel;
        network = attribution.network;
        trackerName = attribution.trackerName;
    }
}
