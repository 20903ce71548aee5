/*
 * Drives the Main Menu through simulated taps and Escape presses, then checks what it draws, logs,
 * stores in PlayerPrefs and loads. The constructor loads the scene and runs six frames so its
 * scripts have started before any click. Times become frame counts at 60 per second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 4: the Main Menu scene, tapped at its 1280x800 button rects.
/// </summary>
public class MenuTests : Play
{
    public MenuTests()
    {
        Load("Main Menu");
        Run(0.1f);
    }

    [Fact]
    public void FirstPlayShowsTheAdAtFourSecondsAndLoadsPlayModeAtEightLaterPlaysLoadAtOnce()
    {
        // The click and the extra frame take two frames. Run(3.85f) adds 231 more, so the ad is
        // still absent at about 3.88 seconds. Twelve further frames make it appear by about 4.08
        // seconds.
        Click(600f, 200f);
        Engine.Frame();
        Assert.True(Drawn("bg_Loading") && Drawn("banner_admob"));
        Run(3.85f);
        Assert.Null(GameObject.Find("TestAd_Admob"));
        Run(0.2f);
        Assert.NotNull(GameObject.Find("TestAd_Admob"));
        Assert.Contains("Test ad shown: Admob Interstitial", Log.ToString());

        // The open ad stops game time, and with it the scene load, until its close button is pressed.
        Run(10f);
        Assert.Equal("Main Menu", Application.loadedLevelName);
        // Closing the ad restores the time scale, and the load follows between 3.8 and 4.1 seconds
        // of game time later.
        Click(1216f, 64f);
        Assert.Equal(1f, Time.timeScale);
        Run(3.8f);
        Assert.Equal("Main Menu", Application.loadedLevelName);
        Run(0.3f);
        Assert.Equal("PlayMode", Application.loadedLevelName);

        // The counters keep what the first play set, so this play loads on the click's own frame.
        Load("Main Menu");
        Run(0.1f);
        Click(600f, 200f);
        Assert.Equal("PlayMode", Application.loadedLevelName);
    }

    [Fact]
    public void PracticeKeepsItsOwnFirstTimeCounterAndLoadsArcadeMode()
    {
        // The play counter is marked as used, yet practice still shows its ad, so practice reads a
        // separate counter.
        MainMenu.addCheck = 2;
        Click(820f, 290f);
        Run(4.2f);
        Assert.NotNull(GameObject.Find("TestAd_Admob"));
        Click(1216f, 64f);
        Run(4f);
        Assert.Equal("ArcadeMode", Application.loadedLevelName);

        Load("Main Menu");
        Run(0.1f);
        Click(820f, 290f);
        Assert.Equal("ArcadeMode", Application.loadedLevelName);
    }

    [Fact]
    public void SettingsTogglesFlipTheSoundAndMusicPrefsAndTheMenuMusic()
    {
        AudioSource music = GameObject.Find("Menu").audio;
        Click(430f, 290f);
        Assert.True(Drawn("label 210,195 980x500 Settings"));

        Click(850f, 395f);
        // The extra frame lets the menu redraw, so the toggle is drawn in its new state.
        Engine.Frame();
        Assert.Equal("OFF", PlayerPrefs.GetString("Sound"));
        Assert.True(Drawn("button 810,360 80x70 off"));
        Click(850f, 395f);
        Assert.Equal("ON", PlayerPrefs.GetString("Sound"));

        Click(850f, 475f);
        Assert.Equal("OFF", PlayerPrefs.GetString("Music"));
        Assert.False(music.isPlaying);
        Click(850f, 475f);
        Assert.Equal("ON", PlayerPrefs.GetString("Music"));
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void EscapeClosesHelpThenSettingsBeforeItQuitsAndQuitQuits()
    {
        // Help shows its heading and five lines; its close button closes it.
        Click(860f, 510f);
        Assert.Equal(6, GUI.drawn.Count(line => line.StartsWith("label 200,")));
        Click(1030f, 235f);
        Engine.Frame();
        Assert.False(Drawn("label 200,"));

        Click(860f, 510f);
        // With Help open, Escape only closes it.
        Key();
        Assert.False(Application.quitRequested);
        Engine.Frame();
        Assert.False(Drawn("label 200,"));
        Click(430f, 290f);
        Key();
        Assert.False(Application.quitRequested);
        Engine.Frame();
        Assert.False(Drawn("Settings"));
        // Escape requests quit only once no panel is open.
        Key();
        Assert.True(Application.quitRequested);

        // Cleared so the quit button's own request is what gets checked.
        Application.quitRequested = false;
        Click(400f, 510f);
        Assert.True(Application.quitRequested);
    }
}
