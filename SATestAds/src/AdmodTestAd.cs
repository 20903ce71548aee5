/*
 * On Start, renames its object and loads the background and logo that the base class draws.
 */
using UnityEngine;

namespace SATestAds
{
    public class AdmodTestAd : TestAdsBase
    {
        private void Start()
        {
            this.gameObject.name = "TestAd_Admob";

            Background = Resources.Load("background_admob") as Texture;
            Logo = Resources.Load("logo_admob") as Texture;
        }
    }
}
