// Stand-in for the Unity-Android Java bridge and the device behind it: a stand-in activity answering the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        internal readonly string className;
        internal readonly object[] state;

        internal AndroidJavaObject(string className, params object[] state)
        {
            this.className = className;
            this.state = state;
        }

        public void Call(string methodName, params object[] args) => AndroidDevice.Call(this, methodName, args);

        public T Call<T>(string methodName, params object[] args) => (T)AndroidDevice.Call(this, methodName, args);

        /// <summary>
        /// In this stub CallStatic goes through the same switch as Call, so static and instance
        /// methods are not told apart; Unity's CallStatic invokes a static Java method.
        /// </summary>
        public T CallStatic<T>(string methodName, params object[] args) => (T)AndroidDevice.Call(this, methodName, args);

        public T GetStatic<T>(string fieldName) => (T)AndroidDevice.GetStatic(this, fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    // The device: the current activity's answers, a toast, and the messages it sends back to the game on a later frame.
    internal class AndroidDevice : MonoBehaviour
    {
        private const int ShowRewardedVideo = 5;
        private const int AdFrames = 30;
        private static readonly AndroidJavaObject activity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
        private static AndroidDevice device;
        private readonly List<Message> outgoing = new List<Message>();

        // The channel code the package reports: env GAME_CHANNEL, else 1007 (a normal channel; 1000 is the debug one).
        internal static string Channel
        {
            get
            {
                string channel = Environment.GetEnvironmentVariable("GAME_CHANNEL");
                return string.IsNullOrEmpty(channel) ? "1007" : channel;
            }
        }

        internal static object GetStatic(AndroidJavaObject owner, string fieldName)
        {
            switch (owner.className + "." + fieldName)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity": return activity;
                case "android.widget.Toast.LENGTH_LONG": return 1;
                default: throw new InvalidOperationException("No field " + fieldName + " on " + owner.className);
            }
        }

        internal static object Call(AndroidJavaObject owner, string methodName, object[] args)
        {
            switch (methodName)
            {
                case "ReciveMessageFromUnity":
                    Debug.Log($"[Android] ReciveMessageFromUnity type={args[0]} msg={args[1]}");
                    if ((int)args[0] == ShowRewardedVideo) Send("{\"type\":7,\"msg\":\"1\"}");
                    return null;
                // Here the runnable runs at once on the calling thread, whereas Android's
                // runOnUiThread posts it to the UI thread when called from another thread.
                case "runOnUiThread":
                    ((AndroidJavaRunnable)args[0])();
                    return null;
                case "getVideoFlag":
                case "getIntersFlag":
                case "getBigNativeFlag":
                    return true;
                case "isSupportExit":
                    return false;
                case "reqeustChannelValue":
                    return Channel;
                case "makeText":
                    return new AndroidJavaObject("android.widget.Toast", args[1]);
                // In this stub show only writes the toast text to the log; on Android the toast
                // appears on screen.
                case "show":
                    Debug.Log("[Android] Toast: " + owner.state[0]);
                    return null;
                default:
                    throw new InvalidOperationException("No method " + methodName + " on " + owner.className);
            }
        }

        // Queues a message for the object named MarReceive, delivered after the ad has played.
        private static void Send(string json)
        {
            if (device == null)
            {
                var go = new GameObject("[AndroidDevice]");
                DontDestroyOnLoad(go);
                device = go.AddComponent<AndroidDevice>();
            }
            device.outgoing.Add(new Message { framesLeft = AdFrames, json = json });
        }

        private class Message
        {
            public int framesLeft;
            public string json;
        }

        private void Update()
        {
            foreach (var message in outgoing.ToArray())
            {
                if (--message.framesLeft > 0) continue;
                outgoing.Remove(message);
                GameObject receiver = GameObject.Find("MarReceive");
                if (receiver == null) Debug.Log("[Android] SendMessage: object MarReceive not found");
                else receiver.SendMessage("recieveMessageFromAndroid", message.json);
            }
        }
    }
}
