/*
 * Calls SDK.Instance.Inters every time this object becomes active, not just once.
 */
using UnityEngine;

public class InsterControl : MonoBehaviour
{
    private void OnEnable()
    {
        SDK.Instance.Inters();
    }
}
