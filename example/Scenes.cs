// Host example: makes each scene's objects as its scene file would, with every script placed and its
// inspector fields set, and registers them with the engine stand-in in build order.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.buildOrder = new[] { "Main Menu", "PlayMode", "ArcadeMode" };
        Engine.sceneBuilder = Build;
    }

    /// <summary>
    /// Objects are made inactive, filled in, then activated in order, so that Awake and OnEnable see their
    /// fields set, as after a scene file loads. Scripts run in the order they are added.
    /// </summary>
    static void Build(string scene)
    {
        List<GameObject> made = new List<GameObject>();
        GameObject Make(string name)
        {
            GameObject gameObject = new GameObject(name);
            gameObject.SetActive(false);
            made.Add(gameObject);
            return gameObject;
        }

        if (scene == "Main Menu")
        {
            GameObject menu = Make("Menu");
            Music(menu, "menuMusic");
            MainMenu menuScript = menu.AddComponent<MainMenu>();
            Styles(menuScript);
            menuScript.bg_Loading = new Texture2D(1280, 800) { name = "bg_Loading" };
            menu.AddComponent<Music>();
        }
        else
        {
            GameObject court = Make("Court");
            court.tag = "Court";
            Music(court, "courtMusic");
            court.AddComponent<Music>();
            GameObject crowd = Make("Crowd");
            Music(crowd, "crowd");
            crowd.AddComponent<Sounds>();

            GameObject floor = Make("Floor");
            floor.AddComponent<AudioSource>();
            floor.AddComponent<Collider>();
            BallDropSound drop = floor.AddComponent<BallDropSound>();
            drop.dropSound = Clip("drop");
            drop.whistleSound = Clip("whistle");
            floor.AddComponent<HowBouncy>().bounciness = 0.5f;

            GameObject hoop = Make("Hoop");
            hoop.AddComponent<AudioSource>();
            hoop.AddComponent<Collider>();
            ThroughHoop through = hoop.AddComponent<ThroughHoop>();
            through.foamParticle = Make("Foam").AddComponent<ParticleEmitter>();
            through.fireParticle = Make("Fire").AddComponent<ParticleEmitter>();
            through.net = Clip("net");
            through.clapping = Clip("clapping");
            through.basketBall = Ball("Basketball");
            through.flameBall = Ball("Flameball");
            through.flameBall.AddComponent<FireSound>();

            GameObject rim = Make("Rim");
            rim.AddComponent<AudioSource>();
            rim.AddComponent<Collider>();
            rim.AddComponent<HoopAnim>().rim = Clip("rim");

            // Made before the shooter, so that the power and curve are set before a shot reads them.
            Powerbar powerbar = Make("Powerbar").AddComponent<Powerbar>();
            powerbar.barColor = new Texture2D(26, 194) { name = "barColor" };
            powerbar.customSkin = new GUISkin();

            NewBall shooter = Make("Shooter").AddComponent<NewBall>();
            shooter.launchPos = new Transform[5];
            GameObject[] views = new GameObject[5];
            for (int i = 1; i <= 5; i++)
            {
                GameObject player = Make("Player" + i);
                player.AddComponent<Animation>();
                Set(shooter, "player" + i, player);
                shooter.launchPos[i - 1] = Make("LaunchPos" + i).transform;
                shooter.launchPos[i - 1].position = new Vector3(2f * i - 6f, 2f, -5f);
                Set(shooter, "b" + i + "Parent", Make("Hand" + i).transform);
                views[i - 1] = Make("Camera" + i);
            }
            shooter.turnIndicator = Make("TurnIndicator");
            shooter.yVel = 6f;
            shooter.zVel = 4f;

            // Made after the cameras, so that its OnEnable has the last word on which one is on.
            PlayerCam cameras = Make("PlayerCam").AddComponent<PlayerCam>();
            for (int i = 1; i <= 5; i++)
            {
                Set(cameras, "player" + i + "Cam", views[i - 1]);
            }
            cameras.player1CamOn = true;

            Score score = Make("Score").AddComponent<Score>();
            Styles(score);
            score.totalTime = 60;

            GameObject camera = Make("Main Camera");
            camera.transform.position = new Vector3(0f, 4f, -10f);
            camera.AddComponent<FollowBall>().target = hoop.transform;
        }
        foreach (GameObject gameObject in made)
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// A ball prefab: kept inactive, out of play; NewBall places active copies of it.
    /// </summary>
    static GameObject Ball(string name)
    {
        GameObject ball = new GameObject(name);
        ball.SetActive(false);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        ball.AddComponent<AudioSource>();
        ball.AddComponent<HowBouncy>().bounciness = 0.8f;
        ball.AddComponent<BallCenter>();
        return ball;
    }

    /// <summary>
    /// A source playing its clip from the start, as music with Play On Awake does.
    /// </summary>
    static void Music(GameObject gameObject, string clip)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = Clip(clip);
        source.Play();
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// Every GUIStyle field of a script gets a style, as a scene file gives each one.
    /// </summary>
    static void Styles(MonoBehaviour script)
    {
        foreach (var field in script.GetType().GetFields())
        {
            if (field.FieldType == typeof(GUIStyle))
            {
                field.SetValue(script, new GUIStyle());
            }
        }
    }

    static void Set(object script, string field, object value)
    {
        script.GetType().GetField(field).SetValue(script, value);
    }
}
