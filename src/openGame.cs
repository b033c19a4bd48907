/*
 * Forwards clicks to SDK.OpenMoreGame and keeps the object visible only while
 * SDK.Instance.OpenGame is true, checking again on every enable; Awake stores the instance that
 * SDK.Start uses.
 */
using UnityEngine;

public class openGame : MonoBehaviour
{
    private static openGame instance;

    public static openGame Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    public void SwitchOpenGame(bool on)
    {
        this.gameObject.SetActive(on);
    }

    public void Click_Game()
    {
        SDK.Instance.OpenMoreGame();
    }


    private void OnEnable()
    {
        gameObject.SetActive(SDK.Instance.OpenGame);
    }
}
