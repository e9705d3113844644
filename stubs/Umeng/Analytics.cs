// Plain stand-in for the Umeng analytics SDK: reaches no service, only records the calls for tests.
using System.Collections.Generic;

namespace Umeng
{
    public static class Analytics
    {
        public static List<string> calls = new List<string>();

        static Analytics()
        {
            UnityEngine.Host.Resetting += () => calls.Clear();
        }

        public static void onPause()
        {
            calls.Add("onPause");
        }

        public static void onResume()
        {
            calls.Add("onResume");
        }

        public static void onKillProcess()
        {
            calls.Add("onKillProcess");
        }
    }
}
