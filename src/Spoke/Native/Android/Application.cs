using UnityEngine;

namespace Spoke.Native.Android
{
    /// <summary>
    /// Android device queries through the Java bridge.
    /// </summary>
    public class Application
    {
        /// <summary>
        /// API level of the device (Build.VERSION.SDK_INT).
        /// </summary>
        static public int GetVersion()
        {
            using (var version = new AndroidJavaClass("android.os.Build$VERSION"))
            {
                return version.GetStatic<int>("SDK_INT");
            }
        }

        /// <summary>
        /// Context.checkSelfPermission of the current activity: 0 granted, -1 denied (also when
        /// there is no activity to ask).
        /// </summary>
        static public int GetPermission(string name)
        {
            using (var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                var activity = player.GetStatic<AndroidJavaObject>("currentActivity");
                if (activity == null) return -1;
                return activity.Call<int>("checkSelfPermission", name);
            }
        }
    }
}
