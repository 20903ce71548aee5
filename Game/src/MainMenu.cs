/*
 * Runs the main menu with immediate-mode GUI, laid out on a 1280×800 design canvas that is scaled
 * to the real screen. Start loads textures, sets the Sound and Music prefs to ON when they are
 * missing, and finds the Music component. OnGUI draws the menu and handles the play, practice,
 * settings, help and quit buttons. Update maps Escape to closing a popup or quitting. While the
 * static counters are at 1, play and practice show a loading image, an interstitial ad at 4
 * seconds and the scene at 8 seconds. After that, they load the scene at once.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Static, so it keeps its value across scene loads. It is 1 until the first play press, then
	/// increments, and later presses skip the delayed ad.
	/// </summary>
	[NonSerialized]
	public static int addCheck = 1;

	/// <summary>
	/// Works like addCheck, but for the practice button.
	/// </summary>
	[NonSerialized]
	public static int addCheck1 = 1;

	/// <summary>
	/// Its width of 980 places the close button of both popups at x 995.
	/// </summary>
	public Rect helpWindow;

	public GUISkin customSkin;

	public GUIStyle emptyStyle;

	public GUIStyle playStyle;

	public GUIStyle infoStyle;

	public GUIStyle quitStyle;

	public GUIStyle settingsStyle;

	public GUIStyle practiceStyle;

	public Texture onBtnTex;

	public Texture offBtnTex;

	public Texture onOffTexSound;

	public Texture onOffTexMusic;

	public GUIStyle labelHeading;

	public GUIStyle labelDescription;

	private int yPos;

	private bool showHelp;

	private bool showSettings;

	private Texture bg;

	public Texture bg_Loading;

	/// <summary>
	/// While true, OnGUI draws only the background and the loading image, and requests a banner on
	/// every GUI pass.
	/// </summary>
	public bool bg_Loading_bool;

	private Texture courtBg;

	private Texture menuBtns;

	private Texture btnRate;

	private Texture btnMore;

	private Texture btnShare;

	private Texture popBgTex;

	/// <summary>
	/// Design resolution. Every GUI rect in OnGUI is in these units before scaling.
	/// </summary>
	private float native_width;

	private float native_height;

	private string message;

	private bool isQuit;

	public Music musicScript;

	public MainMenu()
	{
		message = string.Empty;
	}

	public virtual void Start()
	{
		bg_Loading_bool = false;
		native_width = 1280f;
		native_height = 800f;
		bg = (Texture)Resources.Load("bg", typeof(Texture));
		courtBg = (Texture)Resources.Load("courtBg", typeof(Texture));
		menuBtns = (Texture)Resources.Load("btns_bg", typeof(Texture));
		btnRate = (Texture)Resources.Load("btnRate", typeof(Texture));
		btnMore = (Texture)Resources.Load("btnMore", typeof(Texture));
		btnShare = (Texture)Resources.Load("btnShare", typeof(Texture));
		onBtnTex = (Texture)Resources.Load("on", typeof(Texture));
		offBtnTex = (Texture)Resources.Load("off", typeof(Texture));
		popBgTex = (Texture)Resources.Load("popupBg", typeof(Texture));
		// The popup area is inset 150 units on each side, which gives 980×500.
		helpWindow = new Rect(150f, 150f, native_width - 300f, native_height - 300f);
		// PlayerPrefs returns an empty string for a missing key, so a first launch stores ON
		// before the toggle textures are chosen.
		if (PlayerPrefs.GetString("Sound").Equals(string.Empty))
		{
			PlayerPrefs.SetString("Sound", "ON");
		}
		if (PlayerPrefs.GetString("Sound").Equals("ON"))
		{
			onOffTexSound = onBtnTex;
		}
		else
		{
			onOffTexSound = offBtnTex;
		}
		if (PlayerPrefs.GetString("Music").Equals(string.Empty))
		{
			PlayerPrefs.SetString("Music", "ON");
		}
		if (PlayerPrefs.GetString("Music").Equals("ON"))
		{
			onOffTexMusic = onBtnTex;
		}
		else
		{
			onOffTexMusic = offBtnTex;
		}
		// Looked up by type name on this same GameObject. The music toggle needs it to apply a
		// change.
		musicScript = (Music)gameObject.GetComponent("Music");
	}

	public virtual void Update()
	{
		// Back closes help first, then settings, and quits the app only when neither popup is
		// open.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (showHelp)
			{
				showHelp = false;
			}
			else if (showSettings)
			{
				showSettings = false;
			}
			else
			{
				Application.Quit();
			}
		}
	}

	public virtual void OnGUI()
	{
		// Maps the design canvas onto the screen. A 1920×1080 screen gives scales of 1.5 and 1.35,
		// so a 1280×800 rect fills it.
		float scaleX = Screen.width / native_width;
		float scaleY = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, new Vector3(scaleX, scaleY, 1f));
		// Reset on every pass because OnGUI runs several times per frame and each pass lays out
		// the rows again.
		yPos = 0;
		// An open popup disables the menu buttons beneath it. GUI.enabled is turned back on before
		// the popups are drawn, so their own controls still respond.
		if (showHelp || showSettings || isQuit)
		{
			GUI.enabled = false;
		}
		else
		{
			GUI.enabled = true;
		}
		GUI.DrawTexture(new Rect(0f, yPos, native_width, native_height), bg);
		if (bg_Loading_bool)
		{
			GUI.DrawTexture(new Rect(0f, yPos, native_width, native_height), bg_Loading);
			AdsManager.SharedObject().ShowBanner();
		}
		else
		{
			// Row layout: backgrounds are raised by 50, play sits at y 125, settings and practice
			// at 215, and quit and info at 435.
			yPos += 50;
			GUI.DrawTexture(new Rect((native_width - courtBg.width) / 2f, native_height - courtBg.height - yPos, courtBg.width, courtBg.height), courtBg);
			GUI.DrawTexture(new Rect((native_width - menuBtns.width) / 2f, (native_height - menuBtns.height) / 2f - yPos, menuBtns.width, menuBtns.height), menuBtns);
			yPos += 75;
			if (GUI.Button(new Rect(native_width / 2f - 90f, yPos, 146f, 150f), string.Empty, playStyle))
			{
				// The shared score is reset before the game scene loads.
				Score.score = 0;
				bg_Loading_bool = true;
				// Invoke finds methods by their string names, so renaming show_adds or
				// PlayModeSceneLoad stops these calls without a compile error.
				if (addCheck == 1)
				{
					Invoke("show_adds", 4f);
					Invoke("PlayModeSceneLoad", 8f);
					addCheck++;
				}
				else
				{
					// Later presses skip the loading image and load the scene by name at once.
					bg_Loading_bool = false;
					Application.LoadLevel("PlayMode");
				}
			}
			yPos += 90;
			if (GUI.Button(new Rect(native_width / 2f - 280f, yPos, 146f, 150f), string.Empty, settingsStyle))
			{
				showSettings = true;
			}
			if (GUI.Button(new Rect(native_width / 2f + 110f, yPos, 146f, 150f), string.Empty, practiceStyle))
			{
				Score.score = 0;
				bg_Loading_bool = true;
				if (addCheck1 == 1)
				{
					Invoke("show_adds", 4f);
					Invoke("ArcadeModeLoad", 8f);
					addCheck1++;
				}
				else
				{
					bg_Loading_bool = false;
					// Loads build index 2, the same scene ArcadeModeLoad uses after the delay.
					Application.LoadLevel(2);
				}
			}
			yPos += 220;
			if (GUI.Button(new Rect(native_width / 2f - 315f, yPos, 146f, 150f), string.Empty, quitStyle))
			{
				Application.Quit();
			}
			if (GUI.Button(new Rect(native_width / 2f + 150f, yPos, 146f, 150f), string.Empty, infoStyle))
			{
				showHelp = true;
			}
			GUI.enabled = true;
			if (showHelp)
			{
				GUI.DrawTexture(new Rect((native_width - popBgTex.width) / 2f, (native_height - popBgTex.height) / 2f, popBgTex.width, popBgTex.height), popBgTex);
				if (GUI.Button(new Rect(helpWindow.width + 15f, 200f, 70f, 70f), string.Empty, emptyStyle))
				{
					showHelp = false;
				}
				GUI.Label(new Rect(200f, 195f, native_width - 400f, native_height - 300f), "Help", labelHeading);
				GUI.Label(new Rect(200f, 300f, native_width - 400f, native_height - 300f), "Swipe your finger up to shoot the ball in hoop.", labelDescription);
				GUI.Label(new Rect(200f, 350f, native_width - 400f, native_height - 300f), "Swipe and hold to get the power.", labelDescription);
				GUI.Label(new Rect(200f, 400f, native_width - 400f, native_height - 300f), "Swipe left or right to get the correct angle.", labelDescription);
				GUI.Label(new Rect(200f, 450f, native_width - 400f, native_height - 300f), "Consecutive 5 successful shoots will get you a Fire Ball, each fireball has 5 bonus points.", labelDescription);
				GUI.Label(new Rect(200f, 540f, native_width - 400f, native_height - 300f), "To score more points, Don't let go the Fire Ball mode.", labelDescription);
			}
			if (showSettings)
			{
				helpWindow.height = 350f;
				helpWindow.y = 200f;
				GUI.DrawTexture(new Rect((native_width - popBgTex.width) / 2f, (native_height - popBgTex.height) / 2f, popBgTex.width, popBgTex.height), popBgTex);
				if (GUI.Button(new Rect(helpWindow.width + 15f, 200f, 70f, 70f), string.Empty, emptyStyle))
				{
					showSettings = false;
				}
				GUI.Label(new Rect(210f, 195f, native_width - 300f, native_height - 300f), "Settings", labelHeading);
				GUI.Label(new Rect(320f, 365f, native_width - 300f, native_height - 300f), "Sounds", labelDescription);
				GUI.Label(new Rect(320f, 440f, native_width - 300f, native_height - 300f), "Music", labelDescription);
				// Flips the stored value between ON and OFF and swaps the button texture to match.
				// A stored value that is neither is left unchanged.
				if (GUI.Button(new Rect(native_width - 470f, 360f, onBtnTex.width, onBtnTex.height - 10f), onOffTexSound, emptyStyle))
				{
					string soundSetting = PlayerPrefs.GetString("Sound");
					if (soundSetting.Equals("ON"))
					{
						onOffTexSound = offBtnTex;
						PlayerPrefs.SetString("Sound", "OFF");
						PlayerPrefs.Save();
					}
					else if (soundSetting.Equals("OFF"))
					{
						onOffTexSound = onBtnTex;
						PlayerPrefs.SetString("Sound", "ON");
						PlayerPrefs.Save();
					}
				}
				// After the pref changes, MusicSettings pauses or resumes the menu track to match
				// it.
				if (GUI.Button(new Rect(native_width - 470f, 440f, onBtnTex.width, onBtnTex.height - 10f), onOffTexMusic, emptyStyle))
				{
					string musicSetting = PlayerPrefs.GetString("Music");
					if (musicSetting.Equals("ON"))
					{
						onOffTexMusic = offBtnTex;
						PlayerPrefs.SetString("Music", "OFF");
					}
					else if (musicSetting.Equals("OFF"))
					{
						onOffTexMusic = onBtnTex;
						PlayerPrefs.SetString("Music", "ON");
					}
					musicScript.MusicSettings();
				}
			}
		}
	}

	public virtual void adsShow_Fun()
	{
	}

	/// <summary>
	/// Called by Invoke 4 seconds after a delayed play or practice press, while the loading image
	/// is showing.
	/// </summary>
	public virtual void show_adds()
	{
		AdsManager.SharedObject().ShowAdmobInterstitial();
	}

	/// <summary>
	/// Invoked 8 seconds after the first practice press.
	/// </summary>
	public virtual void ArcadeModeLoad()
	{
		Application.LoadLevel(2);
	}

	/// <summary>
	/// Invoked 8 seconds after the first play press; loads build index 1.
	/// </summary>
	public virtual void PlayModeSceneLoad()
	{
		Application.LoadLevel(1);
	}

	/// <summary>
	/// Appends val to the stored message and returns the whole text. Each call makes it longer, and
	/// message starts empty.
	/// </summary>
	public virtual string getMsg(string val)
	{
		message += val;
		return message;
	}
}
