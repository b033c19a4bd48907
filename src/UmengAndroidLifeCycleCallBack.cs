/*
 * Forwards Unity pause, resume and quit events to Umeng Analytics, even across scene changes.
 */
using UnityEngine;

public class UmengAndroidLifeCycleCallBack : MonoBehaviour
{
    private void Awake()
    {
        // Without this, loading another scene would destroy the callbacks.
        DontDestroyOnLoad(transform.gameObject);
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Umeng.Analytics.onPause();

        }
        else
        {
            Umeng.Analytics.onResume();
        }
    }

    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
