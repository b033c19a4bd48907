/*
 * Base for components that receive a redeem result: amount, type and message.
 */
using UnityEngine;

public abstract class GiftListener : MonoBehaviour
{
    public abstract void onRedeemResult(int propNumber, string propType, string msg);

}
