using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test is a first launch of the example's scene, played through its commands.</summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
        Program.LoadScene();
    }

    static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Program.Run(command);
    }

    static readonly string[] Elements = { "Portal", "Diamond", "Spike", "Hole" };

    static GameManager.State GameState => Singleton<GameManager>.Instance.GameState;
    static BallController Ball => Singleton<BallController>.Instance;
    static DiamondsManager Diamonds => Singleton<DiamondsManager>.Instance;
    static int Score => Singleton<ScoreManager>.Instance.CurrentScore;
    static float X(string name) => GameObject.Find(name).transform.position.x;
    static T Component<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static void Relaunch()
    {
        Engine.Quit();
        Program.LoadScene();
    }

    [Fact]
    public void FirstLaunchShowsTheConsentFormAndHidesTheMainUI()
    {
        Assert.NotNull(GameObject.Find("ConsentForm"));
        Assert.Null(GameObject.Find("MainUI"));
        Assert.False(AdBanner.current.bannerIsUp);
    }

    [Theory]
    [InlineData("OnYes", 0)]
    [InlineData("OnNO", 1)]
    public void ConsentAnswerIsStoredAndTheNextLaunchShowsTheMainUIThenTheBanner(string button, int choice)
    {
        Run("send Managers " + button);
        Assert.Equal(1, PlayerPrefs.GetInt("UserConsentSet", 0));
        Assert.Equal(choice, PlayerPrefs.GetInt("UserConsentChoice", -1));
        Assert.True(AdBanner.current.bannerIsUp);
        Assert.Null(GameObject.Find("ConsentForm"));
        Assert.NotNull(GameObject.Find("MainUI"));

        Relaunch();
        Assert.Null(GameObject.Find("ConsentForm"));
        Assert.NotNull(GameObject.Find("MainUI"));
        Run("frames 20");
        Assert.False(AdBanner.current.bannerIsUp);
        Run("frames 20");
        Assert.True(AdBanner.current.bannerIsUp);
    }

    [Fact]
    public void PrivacyLinkOpensInTheBrowser()
    {
        Run("send Managers GoToPrivacyLink");
        Assert.Contains("[browser] https://example.com/privacy", output.ToString());
    }

    [Fact]
    public void AdsReachTheAdService()
    {
        Run("send Managers ShowBanner");
        Assert.True(AdBanner.current.bannerIsUp);
        Run("send Managers HideBanner", "send Managers ShowInterstitial");
        Assert.False(AdBanner.current.bannerIsUp);
        Assert.Contains("[ads] interstitial shown", output.ToString());
    }

    [Fact]
    public void BallFollowsTheGameState()
    {
        Run("state Playing", "swipe 100");
        Assert.Equal(BallController.State.Moving, Ball.BallState);
        Assert.True(Component<Animator>("Ball").GetBool("IsMoving"));

        float frozenAt = X("Ball");
        Run("state ContinueGameScreen", "frames 30");
        Assert.Equal(BallController.State.Frozed, Ball.BallState);
        Assert.Equal(frozenAt, X("Ball"));

        Run("state Playing", "frames 30", "state Failed");
        Assert.Equal(BallController.State.Dead, Ball.BallState);
        Assert.Contains("[sound] Crush", output.ToString());

        Run("state RestartScreen", "frames 30");
        Assert.Equal(BallController.State.Reset, Ball.BallState);
        Assert.Equal(0, X("Ball"));
        Assert.Equal(0, X("BallTarget"));
    }

    [Fact]
    public void SwipeSteersTheBallAndTheCameraButNeverPastTheBorder()
    {
        Run("state Playing", "swipe 100", "frames 30");
        Assert.Equal(1.10, X("BallTarget"), 2);
        Assert.Equal(1.10, X("Ball"), 2);
        Assert.Equal(0.5, X("CamTarget"), 2);
        Assert.Equal(0.5, X("Main Camera"), 2);
        Assert.False(Ball.ballIsNearBorder);

        // A second swipe would take the ball to x = 2.20, past the border.
        Run("swipe 100", "frames 30");
        Assert.Equal(1.10, X("BallTarget"), 2);
        Assert.True(Ball.ballIsNearBorder);
        Assert.Equal(0.5, X("Main Camera"), 2);

        // Back inside the border, the camera follows again.
        Run("swipe -200", "frames 30");
        Assert.Equal(-1.10, X("BallTarget"), 2);
        Assert.False(Ball.ballIsNearBorder);
        Assert.Equal(-0.5, X("Main Camera"), 2);
    }

    [Fact]
    public void CameraFollowsOnlyInPlayAndSnapsBackOnANewRun()
    {
        Run("swipe 20", "frames 30");
        Assert.Equal(0, X("CamTarget"));

        Run("state Playing", "swipe 100");
        float stoppedAt = X("Main Camera");
        Run("state Failed", "frames 30");
        Assert.True(stoppedAt > 0 && stoppedAt < 0.5);
        Assert.Equal(stoppedAt, X("Main Camera"));

        Run("state RestartScreen", "frames 30");
        Assert.Equal(0, X("Main Camera"));
        Assert.Equal(0, X("CamTarget"));
    }

    [Fact]
    public void PortalScoresOnlyWhilePlaying()
    {
        Run("show Portal", "hit PortalScore");
        Assert.Equal(0, Score);
        Assert.Null(GameObject.Find("Popup(Clone)"));

        Run("state Playing", "hit PortalScore");
        Assert.Equal(1, Score);
        Assert.False(Component<PortalController>("Portal").visible);
        Assert.False(Component<Collider>("PortalScore").enabled);
        var popup = Component<SpriteRenderer>("Popup(Clone)");
        Assert.Equal(GameObject.Find("Portal").transform.position, popup.transform.position);
        Assert.Equal(0.616f, popup.color.g);
        Assert.Contains("[sound] PassPortal", output.ToString());

        Run("hit PortalScore", "frames 5");
        Assert.Equal(1, Score);
        Assert.False(Component<PortalController>("Portal").visible);
    }

    [Fact]
    public void DiamondCountsOnceInAnyStateAndIsKeptAcrossLaunches()
    {
        Run("hit DiamondCollider", "hit DiamondCollider");
        Assert.Equal(1, Diamonds.DiamondCount);
        Assert.NotNull(GameObject.Find("DiamondOutline"));
        Assert.False(Component<MeshRenderer>("Diamond").enabled);
        Assert.Equal(0.55f, Component<SpriteRenderer>("Popup(Clone)").color.g);
        Assert.Equal(2, output.ToString().Split("[sound] GetDiamond").Length);

        Relaunch();
        Assert.Equal(1, Diamonds.DiamondCount);
    }

    [Fact]
    public void ObstacleOpensTheContinueScreenUntilTheRescueIsUsed()
    {
        Run("state Playing", "hit Spike", "state Playing", "hit Hole");
        Assert.Equal(GameManager.State.ContinueGameScreen, GameState);

        Run("state ContinueAfterFail", "state Playing", "hit Spike");
        Assert.Equal(GameManager.State.Failed, GameState);

        Run("state RestartScreen", "state Playing", "hit Hole");
        Assert.Equal(GameManager.State.ContinueGameScreen, GameState);
    }

    [Fact]
    public void UseDiamondsSpendsOnlyWhatTheBalanceCovers()
    {
        var raised = new List<int>();
        Diamonds.DiamondCount = 3;
        Diamonds.diamondCountChanged += raised.Add;

        Assert.False(Diamonds.UseDiamonds(4));
        Assert.Equal(3, Diamonds.DiamondCount);
        Run("send Managers UseDiamonds 1");
        Assert.True(Diamonds.UseDiamonds(2));
        Assert.Equal(0, Diamonds.DiamondCount);
        Assert.Equal(new[] { 2, 0 }, raised);
    }

    [Fact]
    public void ElementsShowPastTheShowTrigger()
    {
        Run("frames 5");
        Assert.Empty(Array.FindAll(Elements, name => Component<GameElement>(name).visible));
        Assert.Equal(0.8f, Component<BoxCollider>("Hole").size.x, 3);
        Assert.Equal(0.9f, Component<BoxCollider>("Hole").size.z, 3);

        Run("show Portal", "show Diamond", "show Spike", "show Hole");
        foreach (var name in Elements)
            Assert.True(Component<Animator>(name).GetBool("isVisible"), name);
        Assert.True(Component<PortalController>("Portal").portalModel.enabled);
        Assert.True(Component<PortalController>("Portal").portalShadow.enabled);
        Assert.True(Component<MeshRenderer>("Diamond").enabled);
        Assert.NotNull(GameObject.Find("DiamondShadow"));
    }

    [Fact]
    public void ResetMakesElementsReusableAndRecycleReturnsTheDiamond()
    {
        Run("state Playing", "show Portal", "hit PortalScore", "send Portal Reset", "hit PortalScore");
        Assert.Equal(2, Score);

        Run("show Diamond", "hit DiamondCollider", "send Diamond Reset");
        Assert.False(Component<DiamondController>("Diamond").isEaten);
        Assert.Null(GameObject.Find("DiamondOutline"));
        Run("hit DiamondCollider");
        Assert.Equal(2, Diamonds.DiamondCount);

        // The level carries the spike ahead again before it reuses it.
        Run("show Spike");
        GameObject.Find("Spike").transform.position = new Vector3(-1, 0, 24);
        Run("send Spike Reset", "frames 5");
        Assert.False(Component<SpikeController>("Spike").visible);

        Run("send Diamond Recycle");
        Assert.Null(GameObject.Find("Diamond"));
    }

    [Fact]
    public void BallDeathHidesTheBallAndResetBringsItBack()
    {
        Run("state Playing", "state Failed");
        Assert.False(Component<MeshRenderer>("Ball").enabled);
        Assert.False(Component<SpriteRenderer>("BallShadow").enabled);
        Assert.Contains("[particles] 20 emitted", output.ToString());
        Assert.NotNull(GameObject.Find("CircleWithHole"));

        GameObject.Find("Ball").transform.localScale = new Vector3(3, 3, 3);
        Run("state RestartScreen");
        Assert.True(Component<MeshRenderer>("Ball").enabled);
        Assert.True(Component<SpriteRenderer>("BallShadow").enabled);
        Assert.Null(GameObject.Find("CircleWithHole"));
        Assert.Equal(1, GameObject.Find("Ball").transform.localScale.x);
    }

    [Fact]
    public void PopupResetRestoresItAndRecyclesItForTheNextSpawn()
    {
        Run("state Playing", "hit PortalScore");
        var popup = Component<SpriteRenderer>("Popup(Clone)");
        popup.color = new Color(0.255f, 0.616f, 1, 0.2f);

        Run("send Popup(Clone) Reset");
        Assert.Equal(1, popup.color.a);
        Assert.Equal(0, popup.transform.position.z);
        Assert.Null(GameObject.Find("Popup(Clone)"));

        Run("hit DiamondCollider");
        Assert.Same(popup, Component<SpriteRenderer>("Popup(Clone)"));
    }

    [Fact]
    public void BallRollSoundPlays()
    {
        Run("send Ball PlayBallMoveSound");
        Assert.Contains("[sound] BallMove", output.ToString());
    }

    [Fact]
    public void EditorMarkersDrawRedGizmos()
    {
        Run("send DiamondPoint OnDrawGizmos", "send LevelBorder OnDrawGizmos");
        Assert.Contains("sphere at (1.00, 0.00, 30.00) radius 0.1 RGBA(1.000, 0.000, 0.000, 1.000)", output.ToString());
        Assert.Contains("cube at (0.00, -1.20, 40.00) size (2.00, 0.50, 0.10) RGBA(1.000, 0.000, 0.000, 1.000)", output.ToString());
    }
}
