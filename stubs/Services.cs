// Stand-ins for outside code that the game calls and that no registry serves: Boo's runtime helpers
// (working), and the Heyzap and Unity Ads services, which are not rebuilt: each Show logs one line.
using System;
using UnityEngine;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>
        /// The + of a Boo expression where one side is a string: the two joined as text.
        /// </summary>
        public static string op_Addition(object lhs, object rhs)
        {
            return string.Concat(lhs, rhs);
        }

        public static float UnboxSingle(object value)
        {
            return Convert.ToSingle(value);
        }
    }
}

namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public static void Show()
        {
            Debug.Log("Heyzap interstitial (stand-in): Show");
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show()
        {
            Debug.Log("Unity Ads (stand-in): Show");
        }
    }
}
