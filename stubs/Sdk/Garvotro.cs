// Stand-in for the Garvotro SDK: its singleton base and analytics events, logged.
using UnityEngine;

namespace Garvotro
{
    // The single instance of T, made on a new object on first use and kept across scenes.
    public class GarvotroSingleMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }
}

public enum GarvotroLogType { GarvotroSdk }

public static class GarvotroAnalyticsManager
{
    public static void DesignEvent(GarvotroLogType logType, string category, string action, string label, bool immediate = false, string extra = "")
    {
        Debug.Log($"[Garvotro] DesignEvent {category}:{action}:{label} {immediate} {extra}");
    }
}
