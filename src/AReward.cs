/*
 * Holds the enums and the request struct used when asking the SDK for an ad; ADStructure packs a
 * callback, an ad type and an amount into one ADData.
 */
using System;
using UnityEngine;

public class AReward : MonoBehaviour
{
    /// <summary>
    /// Two-state flag where off is 0, the enum's default value.
    /// </summary>
    public enum SwitchValue
    {
        off,
        on,
    }
    /// <summary>
    /// 广告类型
    /// </summary>
    public enum ADtype
    {
        Banner,
        Native,
        Inters,
        Vides
    }

    /// <summary>
    /// As a struct, each copy has its own fields, but every copy points to the same callback
    /// delegate.
    /// </summary>
    public struct ADData
    {
        /// <summary>
        /// 广告类型
        /// </summary>
        public ADtype adtype;
        /// <summary>
        /// 回调建议使用弱引用
        /// </summary>
        public System.Action<bool, int> SuccessCallback;
        /// <summary>
        /// 金币数值广告使用
        /// </summary>
        public int OperValue;
    }

    /// <summary>
    /// 获取奖励广告数据
    /// </summary>
    /// <returns></returns>
    public static ADData ADStructure(System.Action<bool, int> successCallback = null, ADtype adType = ADtype.Vides, int operValue = 0)
    {
        // Every argument has a default, so ADStructure() with no arguments gives a Vides request
        // with no callback and an OperValue of 0.
        ADData data = new ADData();
        data.adtype = adType;
        data.SuccessCallback = successCallback;
        data.OperValue = operValue;
        return data;

    }

    public enum operType
    {
        /// <summary>
        /// 复活
        /// </summary>
        Resurrection,

        /// <summary>
        /// 充值
        /// </summary>
        Recharge,

        /// <summary>
        /// 购买
        /// </summary>
        Buy
    }
}
