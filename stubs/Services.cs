// Stand-ins for outside code that the game calls and that no registry serves: the Heyzap and Unity Ads
// services, which are not rebuilt: each Show logs one line.
using UnityEngine;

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
