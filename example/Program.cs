// Does Unity's part: builds the scene as the scene file would hold it, then plays the commands read
// from standard input (a UI button, an animation event, a swipe, frames, the level moving, a trigger)
// and prints a status line after each. At the end of input it quits as Unity does, saving the prefs.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    const float FrameTime = 1 / 60f;

    static GameObject ball, showTrigger;
    static AdmobGDPRManager gdpr;
    static GameElement[] elements;

    public static void Main()
    {
        LoadScene();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0)
                Console.WriteLine(Run(line));
        Engine.Quit();
    }

    /// <summary>A fresh launch: the scene with its inspector values, and its first frame.</summary>
    public static void LoadScene()
    {
        Engine.Clear();

        var managers = new GameObject("Managers");
        managers.AddComponent<GameManager>();
        var levelManager = managers.AddComponent<LevelManager>();
        managers.AddComponent<ScoreManager>();
        managers.AddComponent<DiamondsManager>();
        managers.AddComponent<InputManager>();
        managers.AddComponent<AudioSource>();
        managers.AddComponent<AudioManager>().sounds = Enum.GetNames(typeof(AudioManager.SoundType))
            .Select(name => new AudioClip { name = name }).ToArray();
        managers.AddComponent<AdBanner>();
        gdpr = managers.AddComponent<AdmobGDPRManager>();
        gdpr.consentform = new GameObject("ConsentForm");
        gdpr.mainUI = new GameObject("MainUI");
        gdpr.privacyLink = "https://example.com/privacy";

        var mainCamera = Place(new GameObject("Main Camera"), 0, -10);
        Camera.main = mainCamera.AddComponent<Camera>();
        Camera.main.fieldOfView = 60;
        Camera.main.pixelHeight = 1920;
        mainCamera.AddComponent<CameraController>();
        mainCamera.AddComponent<TweenPosition>().speed = 10;
        // The ball's target updates before the camera's, so the camera reads this frame's border flag.
        new GameObject("BallTarget").AddComponent<BallTargetPosController>();
        Place(new GameObject("CamTarget"), 0, -10).AddComponent<CamTargetPosController>().cameraMovementCoef = 200;

        ball = new GameObject("Ball");
        var ballController = ball.AddComponent<BallController>();
        ball.AddComponent<TweenPosition>().speed = 10;
        ball.AddComponent<Animator>();
        ballController.triggerDetector = ball.AddComponent<TriggerDetector3D>();
        var dieVFX = ball.AddComponent<BallDieVFX>();
        dieVFX.ball = ballController;
        dieVFX.ballSprite = ball.AddComponent<MeshRenderer>();
        dieVFX.ballShadow = new GameObject("BallShadow").AddComponent<SpriteRenderer>();
        dieVFX.ballDieParticle = new GameObject("BallDieParticle").AddComponent<ParticleSystem>();
        dieVFX.circleWithHole = new GameObject("CircleWithHole").AddComponent<Animator>();
        dieVFX.circleWithHole.gameObject.SetActive(false);

        showTrigger = Place(new GameObject("ShowTrigger"), 0, 10);
        Place(new GameObject("ClearTrigger"), 0, -5);

        var portal = Place(new GameObject("Portal"), 0, 20);
        portal.AddComponent<Animator>();
        var portalController = portal.AddComponent<PortalController>();
        portalController.portalModel = portal.AddComponent<MeshRenderer>();
        portalController.portalShadow = new GameObject("PortalShadow").AddComponent<SpriteRenderer>();
        portalController.portalModel.enabled = portalController.portalShadow.enabled = false;
        portalController.scoreCollider = Child(portal, "PortalScore", "Score").AddComponent<BoxCollider>();

        var diamond = Place(new GameObject("Diamond"), 1, 22);
        diamond.AddComponent<Animator>();
        diamond.AddComponent<MeshRenderer>().enabled = false;
        var diamondController = diamond.AddComponent<DiamondController>();
        diamondController.diamondOutline = new GameObject("DiamondOutline");
        diamondController.diamondOutline.SetActive(false);
        diamondController.diamondShadow = new GameObject("DiamondShadow");
        diamondController.diamondShadow.SetActive(false);
        Child(diamond, "DiamondCollider", "Diamond").AddComponent<BoxCollider>();

        var spike = Place(new GameObject("Spike") { tag = "Obstacle" }, -1, 24);
        spike.AddComponent<Animator>();
        spike.AddComponent<BoxCollider>();
        var hole = Place(new GameObject("Hole") { tag = "Obstacle" }, 0, 26);
        hole.transform.localScale = new Vector3(2, 2, 2);
        hole.AddComponent<Animator>();
        hole.AddComponent<BoxCollider>();
        elements = new GameElement[] { portalController, diamondController, spike.AddComponent<SpikeController>(), hole.AddComponent<HoleController>() };

        var popup = new GameObject("Popup");
        popup.SetActive(false);
        levelManager.textMessagePrefab = popup.AddComponent<TextMessageController>();
        levelManager.textMessagePrefab.message = popup.AddComponent<SpriteRenderer>();

        Place(new GameObject("DiamondPoint"), 1, 30).AddComponent<DiamondPoint>();
        Place(new GameObject("LevelBorder"), 0, 40).AddComponent<LevelBorder>();

        Engine.Step(FrameTime);
    }

    /// <summary>Does one command as the player or Unity would and returns the status line.</summary>
    public static string Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "state":
                Singleton<GameManager>.Instance.GameState = Enum.Parse<GameManager.State>(words[1]);
                Frames(1);
                break;
            case "send":
                GameObject.Find(words[1]).SendMessage(words[2], words.Length > 3 ? int.Parse(words[3]) : null);
                Frames(1);
                break;
            case "swipe":
                Input.buttonHeld = true;
                Frames(1);
                Input.mousePosition.x += float.Parse(words[1], CultureInfo.InvariantCulture);
                Frames(1);
                Input.buttonHeld = false;
                Frames(1);
                break;
            case "frames":
                Frames(int.Parse(words[1]));
                break;
            case "show":
                var shown = GameObject.Find(words[1]).transform;
                shown.position = new Vector3(shown.position.x, shown.position.y, showTrigger.transform.position.z - 1);
                Frames(1);
                break;
            case "hit":
                // As Unity's physics: no trigger from a disabled collider or an inactive object.
                var collider = GameObject.Find(words[1])?.GetComponent<Collider>();
                if (collider != null && collider.enabled)
                    ball.SendMessage("OnTriggerEnter", collider);
                Frames(1);
                break;
            default:
                throw new ArgumentException("unknown command: " + command);
        }
        return Status();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Step(FrameTime);
    }

    static string Status() => string.Format(CultureInfo.InvariantCulture,
        "game={0} ball={1} ballX={2:F2} cameraX={3:F2} score={4} diamonds={5} consentForm={6} mainUI={7} banner={8} visible=[{9}]",
        Singleton<GameManager>.Instance.GameState, Singleton<BallController>.Instance.BallState, ball.transform.position.x,
        Camera.main.transform.position.x, Singleton<ScoreManager>.Instance.CurrentScore, Singleton<DiamondsManager>.Instance.DiamondCount,
        OnOff(gdpr.consentform), OnOff(gdpr.mainUI), AdBanner.current.bannerIsUp ? "up" : "down",
        string.Join(",", elements.Where(e => e.visible).Select(e => e.gameObject.name)));

    static string OnOff(GameObject panel) => panel.activeSelf ? "on" : "off";

    static GameObject Place(GameObject gameObject, float x, float z)
    {
        gameObject.transform.position = new Vector3(x, 0, z);
        return gameObject;
    }

    static GameObject Child(GameObject parent, string name, string tag)
    {
        var child = new GameObject(name) { tag = tag };
        child.transform.parent = parent.transform;
        child.transform.position = parent.transform.position;
        return child;
    }
}
