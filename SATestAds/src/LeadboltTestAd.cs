/*
 * On Start, renames its object and loads the background and logo textures that the base class
 * draws.
 */
using UnityEngine;

namespace SATestAds
{
    public class LeadboltTestAd : TestAdsBase
    {
        private void Start()
        {
            this.gameObject.name = "TestAd_Leadbolt";

            Background = Resources.Load("background_leadbolt") as Texture;
            Logo = Resources.Load("logo_leadbolt") as Texture;
        }
    }
}
