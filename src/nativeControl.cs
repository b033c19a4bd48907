/*
 * Shows the native ad while this object is enabled and hides it when the object is disabled.
 */
using UnityEngine;

public class nativeControl : MonoBehaviour
{
    private void OnEnable()
    {
        SDK.Instance.NativeAd();
    }
    private void OnDisable()
    {
        SDK.Instance.NativeAd("hide");
    }
}
