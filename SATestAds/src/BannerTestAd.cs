/*
 * Banner singleton that survives scene loads and draws a scaled, clickable image while shown. A
 * tap opens a fixed URL. Show and Hide only set a flag that each OnGUI pass reads. The top or
 * bottom position comes from the shared TestAds settings.
 */
using UnityEngine;


namespace SATestAds
{
    public class BannerTestAd : MonoBehaviour
    {
        private bool showBanner;
        private Texture banner;
        private static BannerTestAd sharedBanner;
        private GUIStyle bannerButton;

        public static BannerTestAd SharedBanner()
        {
            if(sharedBanner == null)
            {
                GameObject gameObject = new GameObject("TestBannerAd");
                gameObject.AddComponent<BannerTestAd>();
                DontDestroyOnLoad(gameObject);
                sharedBanner = gameObject.GetComponent<BannerTestAd>();
            }

            return sharedBanner;
        }

        private void Start()
        {
            banner = Resources.Load("banner_admob") as Texture;
            bannerButton = new GUIStyle();
            bannerButton.normal.background = banner as Texture2D;
        }

        /// <summary>
        /// Scales a value laid out for 320 units by the shorter screen side, capped at 640. On a
        /// 1080x1920 screen, GetValue(50) gives 100, so the banner is never larger than 640x100.
        /// </summary>
        protected float GetValue(float v)
        {
            float delta = Screen.width < Screen.height ? Screen.width : Screen.height;
            if (delta > 640)
                delta = 640;
            
            return v * delta / (320f);
        }


        private void OnGUI()
        {
            // Lower depth draws on top; the interstitials use -999, so they cover this banner.
            GUI.depth = -990;

            float yPos = TestAds.SharedObject().showBannerAtTop ? 0 : Screen.height - GetValue(50);
            if (showBanner)
            if (GUI.Button(new Rect(Screen.width / 2 - GetValue(160), yPos, GetValue(320), GetValue(50)), "", bannerButton))
            {
                Application.OpenURL ("https://play.google.com/store/apps/details?id=com.melvomex.football.international.cup");
            }
        }


        public void Show()
        {
            showBanner = true;
        }

        public void Hide()
        {
            showBanner = false;
        }
    }
}
