/*
 * Base for full-screen test interstitials. Awake loads the close-button and footer textures, fixes
 * the close rectangle and pauses the game by saving Time.timeScale and setting it to 0. Subclasses
 * set Background, Logo and LogoYOffset in Start, before the first OnGUI. Pressing close restores
 * the saved scale and destroys the object.
 */
using UnityEngine;


namespace SATestAds
{
    public class TestAdsBase : MonoBehaviour
    {
        protected Texture Background;
        protected Texture Logo;
        protected Texture CloseButton; 
        protected Texture  CloseButtonSel;
        protected float LogoYOffset;

        GUIStyle buttonStyle;
        Texture ZalsariaLogo;
        float notedTimeScale = 1;
        GUIStyle BackgroundButton;
        Rect closeButtonRect;
        

        void Awake()
        {   
            ZalsariaLogo = Resources.Load("logo_zalsaria") as Texture;

            CloseButton = Resources.Load("close_normal") as Texture;
            CloseButtonSel = Resources.Load("close_selected") as Texture;
            buttonStyle = new GUIStyle();
            buttonStyle.normal.background = CloseButton as Texture2D;
            buttonStyle.hover.background = CloseButtonSel as Texture2D;

            BackgroundButton = new GUIStyle ();

            float value_x = GetValue (CloseButton.width);
            float value_y = GetValue(CloseButton.width);

            // A square of side v, taken from the texture width, inset 0.3v from the top and right
            // edges. It is computed once, so it keeps the screen size at Awake.
            closeButtonRect = new Rect(Screen.width - value_x * 1.3f, value_x * 0.3f, value_x, value_y);

            notedTimeScale = Time.timeScale;
            Time.timeScale = 0;
        }

        protected float GetValue(float v)
        {
            // Scales a size laid out for 640 units by the shorter screen side, with no cap. On a
            // 1080x1920 screen, 64 becomes 108.
            return v * (Screen.width < Screen.height ? Screen.width : Screen.height) / 640f;
        }


        void OnGUI()
        {
            BackgroundButton.normal.background = Background as Texture2D;

            float value_x = GetValue (CloseButton.width);
            float value_y = GetValue(CloseButton.width);

            // The close button is handled before the full-screen button, so a click inside its
            // rectangle reaches it. The full-screen button that follows has no action and takes
            // every other click.
            if(GUI.Button(closeButtonRect, "", buttonStyle))
            {
                Time.timeScale = notedTimeScale;
                Destroy(this.gameObject);
            }

            GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "", BackgroundButton);

            // background
            GUI.depth = -999;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),
                                                        Background, ScaleMode.ScaleAndCrop);


            value_x = GetValue (Logo.width);
            value_y = GetValue(Logo.height);

            // Puts the logo's bottom edge on the middle line, shifted down by LogoYOffset. With an
            // offset of half the scaled height, the logo is centred. yPos is clamped at 0 for tall
            // logos.
            float yPos = Screen.height / 2 - value_y + LogoYOffset;
            if (yPos < 0)
                yPos = 0;
            GUI.DrawTexture(new Rect(Screen.width / 2 - value_x / 2, yPos,
                                                        value_x, value_y), Logo);

            value_x = GetValue (ZalsariaLogo.width / 2);
            value_y = GetValue(ZalsariaLogo.height / 2);

            GUI.DrawTexture(new Rect( value_x * 0.15f, Screen.height - value_y - value_x * 0.15f,
                                                        value_x, value_y), ZalsariaLogo);


            value_x = GetValue (CloseButton.width);
            value_y = GetValue(CloseButton.width);


            // Drawn again last, because the background texture drawn after the button covers it.
            GUI.DrawTexture(closeButtonRect, CloseButton);
        }
    }
}
