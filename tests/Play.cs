using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is global state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a new engine with the host example's scenes registered, the game's statics as at
/// launch, test ads served at once and Debug.Log written to Log.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter Log = new StringWriter();

    protected Play()
    {
        Console.SetOut(Log);
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        MainMenu.addCheck = MainMenu.addCheck1 = 1;
        Score.score = 0;
        ThroughHoop.hitCount = 0;
        NewBall.speedFactor = NewBall.swipeFactore = 0f;
        BallDropSound.isNewBallShoot = false;
        SATestAds.TestAds.SharedObject().adDelay = 0f;
    }

    /// <summary>
    /// Loads the scene; its scripts start on the next frame.
    /// </summary>
    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    protected static void Run(float seconds)
    {
        for (int frames = (int)Math.Round(seconds * 60f); frames > 0; frames--)
        {
            Engine.Frame();
        }
    }

    protected static void Click(float x, float y)
    {
        Engine.click = new Vector2(x, y);
        Engine.Frame();
    }

    protected static void Touch(TouchPhase phase, float x, float y)
    {
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
        Engine.Frame();
    }

    /// <summary>
    /// A swipe from the middle of the screen, then the wait until input is taken again.
    /// </summary>
    protected static GameObject Swipe(float dx, float dy)
    {
        Touch(TouchPhase.Began, 640f, 100f);
        Touch(TouchPhase.Moved, 640f + dx, 100f + dy);
        Touch(TouchPhase.Ended, 640f + dx, 100f + dy);
        GameObject ball = Engine.objects.Last(o => o.rigidbody != null && o.rigidbody.useGravity);
        Run(1.25f);
        return ball;
    }

    protected static void Key()
    {
        Input.keysDown.Add(KeyCode.Escape);
        Engine.Frame();
    }

    protected static void Hoop(GameObject ball)
    {
        GameObject.Find("Hoop").SendMessage("OnTriggerEnter", ball.collider);
        Engine.Frame();
    }

    protected static void Bounce(float speed)
    {
        GameObject.Find("Floor").SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0f, speed, 0f) });
        Engine.Frame();
    }

    protected static bool Drawn(string text)
    {
        return GUI.drawn.Any(line => line.Contains(text));
    }

    /// <summary>
    /// The shooter in play, 1 to 5: the only player object active.
    /// </summary>
    protected static int Shooter()
    {
        return Enumerable.Range(1, 5).Single(i => GameObject.Find("Player" + i) != null);
    }
}
