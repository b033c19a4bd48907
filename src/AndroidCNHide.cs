/*
 * Deactivates its own GameObject each time it is enabled, so reactivation never sticks.
 */
using UnityEngine;

public class AndroidCNHide : MonoBehaviour
{
    private void OnEnable()
    {
        gameObject.SetActive(false);
    }
}
