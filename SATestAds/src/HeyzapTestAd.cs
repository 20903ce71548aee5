/*
 * On Start, renames its object and loads the background and logo that the base class draws.
 */
using UnityEngine;

namespace SATestAds
{
    public class HeyzapTestAd : TestAdsBase
    {
        private void Start()
        {
            this.gameObject.name = "TestAd_Heyzap";

            Background = Resources.Load("background_heyzap") as Texture;
            Logo = Resources.Load("logo_heyzap") as Texture;
        }
    }
}
