// Stands in for the game's Android activity (UnityPlayer.currentActivity), which AndroidJavaObject calls reach.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Its public static methods are the activity's Java methods. The getters answer from the
    /// settable fields; the other methods record their call in calls. Host.Reset restores the
    /// defaults.
    /// </summary>
    public static class AndroidActivity
    {
        public static string channel = "";
        public static string phoneModel = "StandIn";
        public static string androidVersion = "0";
        /// <summary>"setVerifyParams(address,key)", "login()", "loginCustom(info)", in call order.</summary>
        public static readonly List<string> calls = new List<string>();

        public static string getChannel()
        {
            return channel;
        }

        public static string getPhoneModel()
        {
            return phoneModel;
        }

        public static string getAndroidVersion()
        {
            return androidVersion;
        }

        public static void setVerifyParams(string centerAddress, string centerApiKey)
        {
            calls.Add("setVerifyParams(" + centerAddress + "," + centerApiKey + ")");
        }

        public static void login()
        {
            calls.Add("login()");
        }

        public static void loginCustom(string customInfo)
        {
            calls.Add("loginCustom(" + customInfo + ")");
        }

        internal static void Reset()
        {
            channel = "";
            phoneModel = "StandIn";
            androidVersion = "0";
            calls.Clear();
        }
    }
}
