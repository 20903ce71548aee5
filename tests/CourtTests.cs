using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 5 to 13: the PlayMode and ArcadeMode scenes of the host example, played by touches, buttons and
/// the physics contacts that the host raises.
/// </summary>
public class CourtTests : Play
{
    // Each shooter's offsets on the sideways, upward and forward speeds (NewBall.ShootBall1 to 5).
    static readonly float[] sideways = { -2f, 0f, 2.1f, 2.28f, -6.1f };
    static readonly float[] upward = { 0f, 0f, 0f, -0.8f, -1.43f };
    static readonly float[] forward = { 0f, 0f, 0f, 1f, -1.8f };

    /// <summary>
    /// Load has already run one frame; 0.1 s more (6 frames) lets the scene's Start code place the
    /// first ball before any test acts.
    /// </summary>
    static void Start(string scene)
    {
        Load(scene);
        Run(0.1f);
    }

    [Fact]
    public void ASwipeShootsTheBallOfTheRandomShooterAndTheNextSwipePlacesANewOne()
    {
        Start("PlayMode");
        int shooter = Shooter();
        GameObject ball = GameObject.Find("Basketball(Clone)");
        // A new ball waits at its shooter's launch point, parented to that shooter's hand until it
        // is shot.
        Assert.Equal(GameObject.Find("LaunchPos" + shooter).transform.position, ball.transform.position);
        Assert.Same(GameObject.Find("Hand" + shooter).transform, ball.transform.parent);

        // A touch that does not travel is no swipe.
        Touch(TouchPhase.Began, 640f, 100f);
        Touch(TouchPhase.Ended, 640f, 100f);
        // Gravity is what a shot turns on, so false means the ball is still held.
        Assert.False(ball.rigidbody.useGravity);

        // This time the touch moves 100 px up, which makes it a swipe.
        Touch(TouchPhase.Began, 640f, 100f);
        Touch(TouchPhase.Moved, 640f, 200f);
        Touch(TouchPhase.Ended, 640f, 200f);
        Assert.Null(ball.transform.parent);
        Assert.True(ball.rigidbody.useGravity);
        // A short swipe charges the bar under 60, so speedFactor is -0.9.
        Vector3 velocity = ball.rigidbody.velocity;
        // Only the shooter's own offset is left sideways, because a straight-up swipe adds no
        // curve.
        Assert.Equal(sideways[shooter - 1], velocity.x, 3);
        // The upward speed is 6 plus speedFactor: 6 - 0.9 = 5.1, plus the shooter's offset.
        Assert.Equal(6f - 0.9f + upward[shooter - 1], velocity.y, 3);
        // The forward speed is 4 minus speedFactor: 4 + 0.9 = 4.9, plus the shooter's offset.
        Assert.Equal(4f + 0.9f + forward[shooter - 1], velocity.z, 3);
        Assert.Equal(new[] { "idle", "aim", "shoot", "idle" }, GameObject.Find("Player" + shooter).animation.queue);

        Assert.True(NewBall.isInputLocked);
        // Input stays locked for 1.25 s (75 frames) after a shot; Swipe waits the same time.
        Run(1.25f);
        Assert.False(NewBall.isInputLocked);
        Run(3.3f);
        // A destroyed Unity object compares equal to null only through its overloaded ==, so
        // Assert.Null would not see it gone.
        Assert.True(ball == null);

        // Swipe returns the newest object with gravity on, so this is the ball placed after the
        // first one left.
        GameObject next = Swipe(0f, 100f);
        Assert.NotSame(ball, next);
        Assert.Equal("Basketball(Clone)", next.name);
    }

    [Fact]
    public void HoldingThePlayerButtonChargesTheBarAndReleaseShootsWithThatPower()
    {
        Start("ArcadeMode");
        int shooter = Shooter();
        GameObject ball = GameObject.Find("Basketball(Clone)");
        Input.buttonsDown.Add("Player" + shooter);
        // 60 frames at 130 a second bring the power to 130, which lies in the 0.75 band.
        Run(1f);
        Assert.True(Drawn("barColor"));
        Assert.Equal(0.75f, NewBall.speedFactor);
        Input.buttonsUp.Add("Player" + shooter);
        // The release is read on the next frame.
        Engine.Frame();
        Assert.False(Drawn("barColor"));
        // 6 + 0.75 = 6.75, plus the shooter's upward offset.
        Assert.Equal(6.75f + upward[shooter - 1], ball.rigidbody.velocity.y, 3);
        Assert.Equal(new[] { "idle", "aim", "shoot", "idle" }, GameObject.Find("Player" + shooter).animation.queue);
    }

    [Fact]
    public void PowerBandsLeaveTheFactorInTheirGaps()
    {
        Start("PlayMode");
        Input.buttonsDown.Add("Player" + Shooter());
        float[] expected = { -0.9f, -0.9f, 0f, 0.75f, 1.5f, 1.5f };
        // The power after each frame count at 130 a second: 2, 63 (in the gap), 78, 130, 152, 194 (full).
        int[] frames = { 1, 29, 36, 60, 70, 120 };
        int done = 0;
        for (int i = 0; i < frames.Length; i++)
        {
            // done carries over between steps, so each step runs only the extra frames and the
            // power keeps building.
            for (; done < frames[i]; done++)
            {
                Engine.Frame();
            }
            // The factor is compared exactly, since each band assigns it a fixed value.
            Assert.Equal(expected[i], NewBall.speedFactor);
        }
    }

    [Fact]
    public void ASidewaysSwipeCurvesTheShotByItsAngleNegativeToTheRight()
    {
        Start("PlayMode");
        // Right and down, 48 degrees from straight down: 0.80 to the right.
        Assert.Equal(-0.8f, Curve(100f, -90f), 3);
        // Left and a little up: clamped to 75 degrees, past 70: 1.20 to the left.
        Assert.Equal(1.2f, Curve(-100f, 20f), 3);
        // 66 degrees lies in the gap from 60 to 70: no curve, as set when the touch began.
        Assert.Equal(0f, Curve(100f, -45f), 3);
        // Mostly upward is no sideways swipe.
        Assert.Equal(0f, Curve(40f, 100f), 3);
    }

    /// <summary>
    /// Each call shoots a new ball and then waits out the input lock, so calls can follow one
    /// another.
    /// </summary>
    float Curve(float dx, float dy)
    {
        GameObject ball = Swipe(dx, dy);
        // Taking away the shooter's own sideways offset leaves only the curve.
        return ball.rigidbody.velocity.x - sideways[Shooter() - 1];
    }

    [Fact]
    public void InTheEditorTheBarChargesSlowerAndAMouseDragSetsTheCurve()
    {
        Load("PlayMode");
        // This is set before the scene's frames run, so its scripts see the editor flag from their
        // first frame.
        Application.isEditor = true;
        Run(0.1f);
        Input.mousePosition = new Vector3(600f, 100f, 0f);
        Input.mouseDown = true;
        Engine.Frame();
        // A drag 100 px right and 10 px up points above sideways, so it is clamped to 75 degrees:
        // 1.2 to the right, stored as -1.2.
        Input.mousePosition = new Vector3(700f, 110f, 0f);
        Input.mouseUp = true;
        Engine.Frame();
        Assert.Equal(-1.2f, NewBall.swipeFactore);

        Input.buttonsDown.Add("Player" + Shooter());
        // In the editor one second of charging keeps the power under 60, so the factor stays -0.9.
        Run(1f);
        Assert.Equal(-0.9f, NewBall.speedFactor);
    }

    [Fact]
    public void ABallInTheHoopScoresOnceWithFoamSoundsAndAStreakCount()
    {
        Start("PlayMode");
        GameObject ball = Swipe(0f, 100f);
        ParticleEmitter foam = GameObject.Find("Foam").GetComponent<ParticleEmitter>();
        // Anything but a live ball scores and plays nothing, and leaves the next ball as it is, even
        // while the streak count is 0.
        Hoop(GameObject.Find("Floor"));
        Assert.Equal(0, Score.score);
        Assert.NotNull(GameObject.Find("Floor"));
        Assert.DoesNotContain("net volume 1", AudioSource.played);
        // tempBasketBall still names the plain prefab, not a clone, so the next ball has not been
        // switched.
        Assert.Equal("Basketball", NewBall.tempBasketBall.name);
        Hoop(ball);
        Assert.Equal(1, Score.score);
        Assert.Equal(1, ThroughHoop.hitCount);
        Assert.True(foam.emit);
        // The scored ball is renamed, which is why the second Hoop at the next step scores
        // nothing.
        Assert.Equal("Dead Ball", ball.name);
        Assert.Contains("net volume 1", AudioSource.played);
        Assert.Contains("clapping volume 1", AudioSource.played);
        Hoop(ball);
        Assert.Equal(1, Score.score);
        Run(0.5f);
        Assert.False(foam.emit);
    }

    [Fact]
    public void FiveBasketsInsideTheBonusWindowMakeFlameballsWorthFive()
    {
        Start("PlayMode");
        Hoop(Swipe(0f, 100f));
        // The 12 s window ends the streak.
        Run(12f);
        // By now the score is 1 and the streak has been reset.
        Assert.Equal(0, ThroughHoop.hitCount);
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal("Basketball(Clone)", Shooting(out GameObject ball));
            Hoop(ball);
        }
        // 1 from before the window closed, plus 5 new baskets.
        Assert.Equal(6, Score.score);

        ParticleEmitter fire = GameObject.Find("Fire").GetComponent<ParticleEmitter>();
        Assert.Equal("Flameball(Clone)", Shooting(out GameObject flame));
        Hoop(flame);
        // A flameball adds 5: 6 + 5 = 11.
        Assert.Equal(11, Score.score);
        Assert.True(fire.emit);
        Assert.Equal("Dead Ball", flame.name);
        // The flame score resets the streak to 0, a multiple of 5: the next ball is a flameball too.
        Assert.Equal("Flameball(Clone)", Shooting(out GameObject _));
    }

    /// <summary>
    /// The name is read at the shot, because scoring renames the ball to "Dead Ball".
    /// </summary>
    static string Shooting(out GameObject ball)
    {
        ball = Swipe(0f, 100f);
        return ball.name;
    }

    [Fact]
    public void PlayModeEndsWhenTimeRunsOutWithThePopupAdsAndBothButtons()
    {
        PlayerPrefs.SetInt("PlayBestScore", 3);
        Load("PlayMode");
        GameObject.Find("Score").GetComponent<Score>().totalTime = 2;
        // This is set after Load, so the game ends with 5, which beats the stored best of 3.
        Score.score = 5;
        // The countdown shows 2, then 1, then 0, and the game ends in the second that shows 0.
        Run(0.9f);
        Assert.False(Score.isGameOver);
        Run(0.2f);
        Assert.True(Score.isGameOver);
        Assert.True(Drawn("popupGameOver") && Drawn("label 730,330 200x60 5") && Drawn("banner_admob"));
        Assert.Equal(5, PlayerPrefs.GetInt("PlayBestScore"));
        Assert.Contains("Heyzap", Log.ToString());
        // The interstitial appears 0.3 s after the popup; its close button sits at 1216,64.
        Run(0.3f);
        Assert.NotNull(GameObject.Find("TestAd_Admob"));
        Click(1216f, 64f);

        // The popup button at 835,535 clears the score and reloads PlayMode.
        Click(835f, 535f);
        Assert.Equal(0, Score.score);
        Assert.Equal("PlayMode", Application.loadedLevelName);
        Run(0.1f);
        Assert.False(Score.isGameOver);

        // A zero countdown ends the game within 0.1 s, which brings back the popup and its left
        // button.
        GameObject.Find("Score").GetComponent<Score>().totalTime = 0;
        Run(0.1f);
        Click(435f, 535f);
        Assert.Equal("Main Menu", Application.loadedLevelName);
    }

    [Fact]
    public void TheBestScoreIsKeptOnlyWhenHigher()
    {
        PlayerPrefs.SetInt("PlayBestScore", 10);
        Score.score = 4;
        Load("PlayMode");
        GameObject.Find("Score").GetComponent<Score>().totalTime = 0;
        Run(0.1f);
        Assert.True(Score.isGameOver);
        // The stored best of 10 stays, because the final score of 4 is lower.
        Assert.Equal(10, PlayerPrefs.GetInt("PlayBestScore"));

        // Arcade keeps its best under a key of its own.
        PlayerPrefs.SetInt("ArcadeBestScore", 3);
        Score.score = 7;
        Start("ArcadeMode");
        Score.ballsLeft = 0;
        Run(0.1f);
        Assert.True(Score.isGameOver);
        Assert.Equal(7, PlayerPrefs.GetInt("ArcadeBestScore"));
    }

    [Fact]
    public void ArcadeCountsTheFirstBounceOfAnUnscoredShotAsAMissAndEndsAtNoBalls()
    {
        Start("ArcadeMode");
        Swipe(0f, 100f);
        Bounce(5f);
        // A bounce at speed 5 plays the floor sound at half volume.
        Assert.Equal(0.5f, GameObject.Find("Floor").audio.volume);
        Assert.Equal(5, Score.ballsLeft);
        Run(0.3f);
        // The miss is counted only after a delay: still 5 right after the bounce, 4 after 0.3 s.
        Assert.Equal(4, Score.ballsLeft);
        // A second bounce of the same shot is not counted again.
        Bounce(5f);
        Run(0.3f);
        Assert.Equal(4, Score.ballsLeft);

        Hoop(Swipe(0f, 100f));
        // The bounce of a scored shot is no miss.
        Bounce(5f);
        Run(0.3f);
        Assert.Equal(4, Score.ballsLeft);

        for (int left = 3; left >= 0; left--)
        {
            Swipe(0f, 100f);
            Bounce(5f);
            Run(0.3f);
            Assert.Equal(left, Score.ballsLeft);
        }
        Run(1f);
        Assert.True(Score.isGameOver);
        // The single basket made in this game becomes the arcade best.
        Assert.Equal(1, PlayerPrefs.GetInt("ArcadeBestScore"));
        // The whistle plays exactly once, at game end.
        Assert.Single(AudioSource.played, sound => sound.StartsWith("whistle"));
    }

    [Fact]
    public void PauseStopsGameTimeShowsThePopupAndResumesOrLeaves()
    {
        PlayerPrefs.SetInt("PlayBestScore", 7);
        Start("PlayMode");
        Score.score = 3;
        Click(1224f, 744f);
        Assert.Contains("Unity Ads (stand-in): Show", Log.ToString());
        // Time stops on the frame after the pause button is pressed.
        Engine.Frame();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Drawn("popupPause") && Drawn("label 730,340 200x60 3") && Drawn("label 730,400 200x60 7") && Drawn("banner_admob"));
        float time = Time.time;
        Run(1f);
        // Game time stands still while paused.
        Assert.Equal(time, Time.time);

        // Resume shares its rect with the replay button of the game-over popup.
        Click(835f, 535f);
        Assert.False(Score.isGamePaused);
        Assert.Contains("Music Settings", Log.ToString());
        Run(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Drawn("banner_admob"));

        Key();
        Assert.True(Score.isGamePaused);
        Key();
        Assert.False(Score.isGamePaused);
        // The third Escape pauses again, so the popup's left button can take the game to the menu.
        Key();
        Click(435f, 535f);
        Assert.Equal("Main Menu", Application.loadedLevelName);
    }

    [Fact]
    public void TheHudShowsScoreBestAndTimeOrBallsAndBackLeaves()
    {
        PlayerPrefs.SetInt("PlayBestScore", 9);
        Start("PlayMode");
        Score.score = 2;
        Run(1f);
        Assert.True(Drawn("label 18,60 90x90 2") && Drawn("label 18,150 90x90 9") && Drawn("btnTimeLeft"));
        // After about 1.1 s the 60 s countdown shows 58, just as the 2 s countdown showed 0 at
        // that point.
        Assert.True(Drawn("label 1172,60 90x90 " + (60 - 2)));

        Start("ArcadeMode");
        // Arcade begins with 5 balls.
        Assert.True(Drawn("btnBallsLeft") && Drawn("label 1172,60 90x90 5"));
        Click(56f, 744f);
        Assert.Equal("Main Menu", Application.loadedLevelName);
    }

    [Fact]
    public void SoundAndMusicSetToOffMuteOnEnableAndTheSettingsPauseOrPlay()
    {
        PlayerPrefs.SetString("Sound", "OFF");
        PlayerPrefs.SetString("Music", "OFF");
        Load("PlayMode");
        GameObject crowd = GameObject.Find("Crowd");
        GameObject court = GameObject.FindWithTag("Court");
        Assert.True(crowd.audio.mute && court.audio.mute);

        // SendMessage calls the settings methods directly, with the prefs still OFF.
        crowd.SendMessage("SoundSettings");
        court.SendMessage("MusicSettings");
        Assert.False(crowd.audio.isPlaying || court.audio.isPlaying);
        PlayerPrefs.SetString("Sound", "ON");
        PlayerPrefs.SetString("Music", "ON");
        crowd.SendMessage("SoundSettings");
        court.SendMessage("MusicSettings");
        Assert.True(crowd.audio.isPlaying && court.audio.isPlaying);
    }

    [Fact]
    public void SceneHelpersSetCameraRotationBouncinessAndTheRimSound()
    {
        Start("PlayMode");
        Assert.NotNull(GameObject.Find("Camera1"));
        // Only the first camera is active in this scene.
        Assert.Null(GameObject.Find("Camera2"));

        Transform camera = GameObject.Find("Main Camera").transform;
        Vector3 wanted = GameObject.Find("Hoop").transform.TransformPoint(0f, 3f, 5f);
        float gap = (wanted - camera.position).magnitude;
        Engine.Frame();
        // Each frame the camera covers 10/60 of the way to a point 3 up and 5 forward of the hoop,
        // so the gap shrinks to 5/6 of what it was.
        Assert.Equal(gap * (1f - 10f / 60f), (wanted - camera.position).magnitude, 3);

        GameObject ball = GameObject.Find("Basketball(Clone)");
        ball.transform.rotation = Quaternion.Euler(30f, 0f, 0f);
        Engine.Frame();
        // The ball's rotation is reset every frame.
        Assert.Equal(Quaternion.identity, ball.transform.rotation);
        Assert.Equal(0.8f, ball.collider.material.bounciness);
        Assert.Equal(0.5f, GameObject.Find("Floor").collider.material.bounciness);

        GameObject rim = GameObject.Find("Rim");
        // The rim plays its sound at full volume, whatever volume it had before.
        rim.audio.volume = 0.2f;
        rim.SendMessage("OnCollisionEnter", new Collision());
        Assert.Contains("rim volume 1", AudioSource.played);
    }
}
