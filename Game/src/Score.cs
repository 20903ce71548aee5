/*
 * Holds the round's shared state in statics (score, ballsLeft, remainingTime, isGameOver,
 * isGamePaused) and runs the round around it. Update toggles pause on Escape and applies it
 * through Time.timeScale. It ends a PlayMode round when the clock runs out and an ArcadeMode round
 * when no balls are left, then keeps saving any higher best score to PlayerPrefs. OnGUI draws the
 * HUD, the pause popup or the game-over popup in a 1280 by 800 layout, and its buttons pause,
 * resume, restart or load the main menu.
 */
using System;
using UnityEngine;
using System.Collections;

public class Score : MonoBehaviour
{
    [NonSerialized]
    public static int ballsLeft;         
    [NonSerialized]
    public static int remainingTime;
    [NonSerialized]
    public static  int score = 0;	
    [NonSerialized]
    public static int lastScore = 0;

    public GUIStyle labelStyle;
    public GUIStyle labelLargeStyle;
    public GUIStyle emptyStyle;

    float native_width;
    float native_height;

    Texture scoreTex;
    Texture lastScoreTex;	
    Texture ballsLeftTex;
    Texture timeLeftTex;
    Texture popBgTex; 
    Texture btnResume;
    Texture btnPause;
    Texture btnBack;
    Texture btnPlayPause;
    Texture onBtnTex;
    Texture offBtnTex;
    Texture onOffTex;

    public Rect boxWindow;

    /// <summary>
    /// This is the round length in seconds for PlayMode; Start copies it into remainingTime.
    /// </summary>
    public int totalTime = 5;
    [NonSerialized]
    public static bool isGameOver;
    [NonSerialized]
    public static bool isGamePaused = false; 
    int currentScore;
    bool isScoreSet=false;

    /// <summary>
    /// These are the PlayerPrefs keys for each mode's best score. A key that was never written
    /// reads as 0, so any positive score beats it.
    /// </summary>
    [NonSerialized]
    public static string PLAY_BEST_SCORE = "PlayBestScore";

    [NonSerialized]
    public static string ARCADE_BEST_SCORE= "ArcadeBestScore";

    [NonSerialized]
    public static bool isads;
    /// <summary>
    /// Limits the interstitial to once per scene load: Start sets it, and it is cleared the first
    /// time game over is reached.
    /// </summary>
    bool checkAdd;
    public void Start () 
	{
        checkAdd = true;
        AdsManager.SharedObject().HideBanner();
        isads = false;
        native_width = 1280;
        native_height = 800;

        remainingTime = totalTime;	
		isGameOver = false;
        // The popup area in layout units: x 150, y 200, 930 wide and 500 high.
        boxWindow = new Rect(150,200,native_width-350,native_height-300);
       
         scoreTex  = Resources.Load ("btnScore", typeof(Texture)) as Texture;
         lastScoreTex  = Resources.Load ("btnLastScore", typeof(Texture)) as Texture;
         ballsLeftTex  = Resources.Load ("btnBallsLeft", typeof(Texture)) as Texture;
         timeLeftTex = Resources.Load ("btnTimeLeft", typeof(Texture)) as Texture;
         popBgTex  = Resources.Load ("popupGameOver", typeof(Texture)) as Texture;
         btnResume  = Resources.Load ("resume", typeof(Texture)) as Texture;
         btnPause = Resources.Load ("pause", typeof(Texture)) as Texture;
         onBtnTex = Resources.Load ("on", typeof(Texture)) as Texture;
         offBtnTex = Resources.Load ("off", typeof(Texture)) as Texture;
         btnBack = Resources.Load ("backButton", typeof(Texture)) as Texture;
        
        btnPlayPause = btnPause;
        isGamePaused = false;   

        // An unset Sound preference reads as empty and is stored as ON, so sound defaults to on.
        if (PlayerPrefs.GetString("Sound").Equals(string.Empty))
            PlayerPrefs.SetString("Sound","ON");

        if (PlayerPrefs.GetString("Sound").Equals("ON"))
            onOffTex = onBtnTex;
        else
            onOffTex = offBtnTex;


        isScoreSet = false;
	}

	public void Update () 
	{
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Pausing swaps in the pause popup. Resuming restores the game-over popup, hides the
            // banner and sends MusicSettings to the object tagged Court.
            isGamePaused = !isGamePaused;
            if (isGamePaused)
            {
                popBgTex = Resources.Load ("popupPause", typeof(Texture)) as Texture;    
            }
            else
            {
                isads = false;
       		    GameObject.Find ("ads").BroadcastMessage ("hidebanner",0.5f);

                GameObject.FindWithTag("Court").SendMessage ("MusicSettings");       
                popBgTex  = Resources.Load ("popupGameOver", typeof(Texture)) as Texture;
            }
            
        }


        // This is applied every frame, so a pause set from OnGUI takes effect on the next Update
        // and stops scaled time.
        if (isGamePaused)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;

        if (isGameOver == false)
        {
            if (Application.loadedLevelName.Equals("PlayMode"))
            {
                // The check runs before remainingTime is recomputed, so the round ends on the
                // frame after the count reaches 0. With totalTime 5, the cast truncates the 0.7 s
                // left after 4.3 s elapsed to 0.
                if (remainingTime < 1)
                {
                    isGameOver = true;
                    AdsManager.SharedObject().ShowBanner();
                    if (checkAdd == true)
                    {
                        Heyzap.HZInterstitialAd.Show();
                        checkAdd = false;
                    }
                }
                    remainingTime = (int)(totalTime - Time.timeSinceLevelLoad);
            }
            else if (Application.loadedLevelName.Equals("ArcadeMode") && ballsLeft<1)
            {
                isGameOver = true;
                AdsManager.SharedObject().ShowBanner();
                if (checkAdd == true)
                {
                    Heyzap.HZInterstitialAd.Show();
                    checkAdd = false;
                }
            }
        }
        else 
        {   
            // This runs every frame after game over: ballsLeft is held at 0, and the mode's best
            // score is raised whenever score exceeds it. Any scene not named PlayMode saves to the
            // arcade key.
            ballsLeft =0;
            if (Application.loadedLevelName.Equals("PlayMode"))
            {
                if(score>PlayerPrefs.GetInt(PLAY_BEST_SCORE))
                    PlayerPrefs.SetInt(PLAY_BEST_SCORE,score);
            }
            else
            {
                if(score>PlayerPrefs.GetInt(ARCADE_BEST_SCORE))
                    PlayerPrefs.SetInt(ARCADE_BEST_SCORE,score);               
            }

        }
	}
	
    /// <summary>
    /// Clears score after half a second of scaled time, so it stalls while Time.timeScale is 0.
    /// </summary>
    IEnumerator SetScoreToZero() 
	{
      
        yield return new WaitForSeconds(0.5f);
        score = 0;
    }

    public void OnGUI()
    {
        // Uses the same 1280 by 800 scaling as Powerbar, so all rectangles below are in layout
        // units.
        float resW = Screen.width / native_width;
        float resH = Screen.height / native_height;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(resW, resH, 1));

        if (isGameOver == true)
        {
            // isads makes the ad broadcasts fire once per game over instead of on every OnGUI
            // call.
            if (isads == false)
            {
                isads = true;
                   GameObject.Find ("ads").BroadcastMessage ("showintersitial",0.2f); 
                    GameObject.Find ("ads").BroadcastMessage ("showbanner",0.2f);
            }


            // Freezes the displayed score on the first game-over frame, so points added after game
            // over do not change the popup.
            if (isScoreSet == false)
            {
                currentScore = score;
                isScoreSet = true;
            }


            // Centres the popup texture in layout space; a 900 by 500 texture lands at x 190, y
            // 150.
            GUI.DrawTexture(new Rect((native_width - popBgTex.width) / 2, (native_height - popBgTex.height) / 2, popBgTex.width, popBgTex.height), popBgTex);
            GUI.Label(new Rect(730, 330, 200, 60), string.Empty + currentScore, labelLargeStyle);

            if (Application.loadedLevelName.Equals("PlayMode"))
                GUI.Label(new Rect(730, 395, 200, 60), string.Empty + PlayerPrefs.GetInt(PLAY_BEST_SCORE), labelLargeStyle);
            else
                GUI.Label(new Rect(730, 395, 200, 60), string.Empty + PlayerPrefs.GetInt(ARCADE_BEST_SCORE), labelLargeStyle);

            if (GUI.Button( new Rect( 330, 500, 210, 70 ),string.Empty, emptyStyle ))
            {
                    Application.LoadLevel ("Main Menu");
            }
            // Restart zeroes score before reloading the same scene, because statics survive a
            // scene load and the old score would otherwise carry over.
            if (GUI.Button( new Rect( 730, 500, 210, 70 ),string.Empty, emptyStyle ))
            {           
                    score = 0;
                    Application.LoadLevel (Application.loadedLevelName);
                    Debug.Log ("Restart Called");
            		AdsManager.SharedObject().HideBanner();
            }

        }
        else if (isGamePaused == true)
        {
        	// Marks the ads as shown while paused. If isads is still true when the round ends, the
        	// game-over broadcasts are skipped.
        	if(isads == false)
				isads = true;


            GUI.DrawTexture(new Rect((native_width - popBgTex.width) / 2, (native_height - popBgTex.height) / 2, popBgTex.width, popBgTex.height), popBgTex);
            // The pause popup shows the live score, not the frozen currentScore.
            GUI.Label(new Rect(730, 340, 200, 60), string.Empty + score, labelLargeStyle);

            if (Application.loadedLevelName.Equals("PlayMode"))
                GUI.Label(new Rect(730, 400, 200, 60), string.Empty + PlayerPrefs.GetInt(PLAY_BEST_SCORE), labelLargeStyle);
            else
                GUI.Label(new Rect(730, 400, 200, 60), string.Empty + PlayerPrefs.GetInt(ARCADE_BEST_SCORE), labelLargeStyle);

            if (GUI.Button( new Rect( 330, 500, 210, 70 ),string.Empty, emptyStyle ))
            {
            	isads = false;
                 Application.LoadLevel ("Main Menu");

            }

            // Resume mirrors the Escape resume path in Update; timeScale returns to 1 on the next
            // Update.
            if (GUI.Button(new Rect(730, 500, 210, 70), string.Empty, emptyStyle))
            {
            	AdsManager.SharedObject().HideBanner();
                isGamePaused = false;
                GameObject.FindWithTag("Court").SendMessage("MusicSettings");
                popBgTex = Resources.Load("popupGameOver", typeof(Texture)) as Texture;   
                 isads = false;
       		    GameObject.Find ("ads").BroadcastMessage ("hidebanner",0.5f);
  
            }

        }
        else
        {

            // The HUD columns sit a fifth of the score texture's width from the left and 1.2
            // widths from the right edge; a 200-wide texture gives x 40 and x 1040.
            GUI.DrawTexture(new Rect(scoreTex.width * 0.2f, 10, scoreTex.width, scoreTex.height), scoreTex);
            GUI.Label(new Rect(scoreTex.width * 0.2f, 60, scoreTex.width, scoreTex.height), string.Empty + score, labelStyle);     

            GUI.DrawTexture(new Rect(scoreTex.width * 0.2f, 100, scoreTex.width, scoreTex.height), lastScoreTex);	
        
            // PlayMode shows the countdown and ArcadeMode shows the balls left. In any other
            // scene, neither the counter nor the best score is drawn.
            if (Application.loadedLevelName.Equals("PlayMode"))
            {
                GUI.DrawTexture(new Rect(native_width - scoreTex.width * 1.2f, 10, scoreTex.width, scoreTex.height), timeLeftTex);
                GUI.Label(new Rect(native_width - scoreTex.width * 1.2f, 60, scoreTex.width, scoreTex.height), string.Empty + remainingTime, labelStyle);
                    	
                GUI.Label(new Rect(scoreTex.width * 0.2f, 150, scoreTex.width, scoreTex.height), string.Empty + PlayerPrefs.GetInt(PLAY_BEST_SCORE), labelStyle);
                	
            }
            else if (Application.loadedLevelName.Equals("ArcadeMode"))
            {
                GUI.Label(new Rect(scoreTex.width * 0.2f, 150, scoreTex.width, scoreTex.height), string.Empty + PlayerPrefs.GetInt(ARCADE_BEST_SCORE), labelStyle);
                GUI.DrawTexture(new Rect(native_width - scoreTex.width * 1.2f, 10, scoreTex.width, scoreTex.height), ballsLeftTex);
                GUI.Label(new Rect(native_width - scoreTex.width * 1.2f, 60, scoreTex.width, scoreTex.height), string.Empty + ballsLeft, labelStyle);
            }

            // The pause button's 80 square sits at x 1184, y 704, with the back button at x 16 on
            // the same row.
            if(GUI.Button( new Rect( native_width-(32+64), native_height-(32+64), 80, 80 ),btnPause, emptyStyle ))
            {
                isGamePaused =  true;
                AdsManager.SharedObject().ShowUnityADS();
                AdsManager.SharedObject().ShowBanner();
                popBgTex = Resources.Load("popupPause", typeof(Texture)) as Texture;    
            }


            if(GUI.Button( new Rect( 16, native_height-(32+64), 80, 80 ),btnBack, emptyStyle ))
            {
            	
                Application.LoadLevel ("Main Menu");
            }

        }
	}
}
