/*
 * Panel whose visibility is reset from SDK.Instance.Contact each time it is enabled; the most
 * recently awakened copy is reachable through Instance.
 */
using UnityEngine;

public class Contanct : MonoBehaviour
{
    static Contanct instance = null;

    public static Contanct Instance { get { return instance; } }
    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        gameObject.SetActive(SDK.Instance.Contact);

    }

    public void SwitchContanct(bool on)
    {
        gameObject.SetActive(on);
    }
}
