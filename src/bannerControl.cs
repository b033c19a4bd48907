/*
 * Shows the default banner while this object is enabled and hides it when the object is disabled.
 */
using UnityEngine;

public class bannerControl : MonoBehaviour
{
    private void OnEnable()
    {
        SDK.Instance.Banner();
    }
    private void OnDisable()
    {
        SDK.Instance.Banner("2");
    }
}
