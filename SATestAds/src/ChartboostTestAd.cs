/*
 * Test interstitial that, on Start, renames its object and loads the background and logo textures
 * the base class draws.
 */
using UnityEngine;

namespace SATestAds
{
    public class ChartboostTestAd : TestAdsBase
    {
        private void Start()
        {
            this.gameObject.name = "TestAd_Chartboost";

            Background = Resources.Load("background_chartboost") as Texture;
            Logo = Resources.Load("logo_chartboost") as Texture;
            // Half the scaled logo height; the base adds it to centre the logo vertically.
            LogoYOffset = GetValue(Logo.height / 2);
        }
    }
}
