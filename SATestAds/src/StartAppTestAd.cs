/*
 * On Start, renames its object and loads the background and logo textures that the base class
 * draws.
 */
using UnityEngine;

namespace SATestAds
{
    public class StartAppTestAd : TestAdsBase
    {
        private void Start()
        {
            this.gameObject.name = "TestAd_StartApp";

            Background = Resources.Load("background_leadbolt") as Texture;
            Logo = Resources.Load("logo_startapp") as Texture;
        }
    }
}
