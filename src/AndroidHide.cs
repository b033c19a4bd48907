/*
 * Whenever this component is enabled, OnEnable turns its GameObject back off.
 */
using UnityEngine;

public class AndroidHide : MonoBehaviour
{
    private void OnEnable()
    {
        gameObject.SetActive(false);
    }
}
