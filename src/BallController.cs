/*
 * Ties the ball to the game flow by turning GameManager state changes into its own State and
 * reacting to trigger hits. Each change of BallState raises one of four events, and Start
 * subscribes handlers that toggle the animator, move the ball and its target to the origin, or
 * stop the tween. While Moving, Update copies the target controller's position into the
 * TweenPosition every frame. Obstacle hits send the game to the continue screen or to Failed.
 * Score triggers add a point only while playing, and each diamond is counted once.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class BallController : Singleton<BallController>
{
    public TriggerDetector3D triggerDetector;
    private AudioManager audioManager;
    private Animator animator;

    public event Action ballMoving;
    public event Action ballDie;
    public event Action frozeBall;
    public event Action resetBall;

    public Color ballDieParticleColor;

    public float forwardSpeed;
    public const float BallMaxPosition = 2.2f;

    private Transform targetPos;

    [HideInInspector] public TweenPosition tween;

    [HideInInspector] public bool ballIsNearBorder;
        
    /// <summary>
    /// An event fires only when the value really changes, so setting the same state twice does
    /// nothing. The events are raised without null checks and depend on the handlers Start adds.
    /// </summary>
    public State BallState
    {
        get { return ballState; }
        set
        {
            if (ballState != value)
            {
                ballState = value;
                switch (value)
                {
                    case State.Reset:
                        resetBall();
                        break;
                    case State.Frozed:
                        frozeBall();
                        break;
                    case State.Moving:
                        ballMoving();
                        break;
                    case State.Dead:
                        ballDie();
                        break;
                }
            }
        }
    }

    public enum State
    {
        Moving,
        Dead,
        Reset,
        Frozed
    }

    private State ballState;

    void Start ()
    {
        tween = GetComponent<TweenPosition>();
        animator = GetComponent<Animator>();
        audioManager = Singleton<AudioManager>.Instance;

        animator.SetBool("IsMoving", true);

        // Writing the field rather than the property makes Reset the starting state without
        // raising resetBall, which has no handlers yet at this point.
        ballState = State.Reset;

        // Playing maps to Moving, the main and restart screens to Reset, Failed to Dead, and both
        // continue states to Frozed; any other game state leaves the ball as it is.
        Singleton<GameManager>.Instance.gameStateChangedEvent += (prevState, newState) =>
        {
            switch (newState)
            {
                case GameManager.State.Playing:
                    BallState = State.Moving;
                    break;
                case GameManager.State.MainScreen:
                case GameManager.State.RestartScreen:
                    BallState = State.Reset;
                    break;
                case GameManager.State.Failed:
                    BallState = State.Dead;
                    break;
                case GameManager.State.ContinueAfterFail:
                case GameManager.State.ContinueGameScreen:
                    BallState = State.Frozed;
                    break;
            }
        };
        
        triggerDetector.TriggerEnterEvent += coll =>
        {
            if (coll.gameObject.CompareTag("Obstacle"))
            {
                // While the rescue is still unused, the first obstacle hit opens the continue
                // screen; after it has been used, a hit fails the game.
                if (Singleton<LevelManager>.Instance.alreadyUsedResque)
                    Singleton<GameManager>.Instance.GameState = GameManager.State.Failed;
                else
                    Singleton<GameManager>.Instance.GameState = GameManager.State.ContinueGameScreen;
            }
            else if (coll.gameObject.CompareTag("Score"))
            {
                // Portals passed outside the Playing state add no score and stay active.
                if (Singleton<GameManager>.Instance.GameState == GameManager.State.Playing)
                {
                    Singleton<ScoreManager>.Instance.CurrentScore++;
                    coll.transform.parent.GetComponent<PortalController>().DeactivatePortal();
                    var score = Singleton<LevelManager>.Instance.textMessagePrefab.Spawn(coll.transform.parent.position);
                    score.message.color = new Color(0.255f, 0.616f, 1);
                    Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundType.PassPortal);
                }
            }
            else if (coll.gameObject.CompareTag("Diamond"))
            {
                var diamond = coll.gameObject.transform.parent.GetComponent<DiamondController>();
                // The isEaten flag means a second trigger entry on the same diamond is ignored, so
                // each diamond adds exactly one to the count.
                if (diamond.isEaten) return;
                diamond.visible = false;
                diamond.isEaten = true;
                diamond.diamondOutline.SetActive(true);
                diamond.GetComponent<MeshRenderer>().enabled = false;
                Singleton<DiamondsManager>.Instance.DiamondCount += 1;
                var diamondScore = Singleton<LevelManager>.Instance.textMessagePrefab.Spawn(coll.transform.position);
                diamondScore.message.color = new Color(1f, 0.55f, 0);
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundType.GetDiamond);
            }
        };

        ballDie += () =>
        {
            animator.enabled = false;
            animator.SetBool("IsMoving", false);
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundType.Crush);
        };
        resetBall += () =>
        {
            animator.enabled = true;
            animator.SetBool("IsMoving", false);
            transform.position = Vector3.zero;
            // The target is reset too, because Update would otherwise tween the ball straight back
            // to the old target on the next Moving frame.
            targetPos.position = Vector3.zero;
        };
        frozeBall += () =>
        {
            // Only the tween stops; the animator keeps running while frozen.
            tween.StopTween();
        };
        ballMoving += () =>
        {
            animator.enabled = true;
            animator.SetBool("IsMoving", true);
        };

        // Assigned last, after the handlers; Update and the reset handler both depend on it.
        targetPos = Singleton<BallTargetPosController>.Instance.transform;
    }


    
    void Update()
    {
        // Outside Moving the tween keeps its last target, so the ball stops following the target
        // controller.
        if (BallState != State.Moving)
            return;

        UpdateBallPosition();
    }

    private void UpdateBallPosition()
    {
        tween.TargetPos = targetPos.position;
    }
	public void PlayBallMoveSound()
    {
		audioManager.PlaySound(AudioManager.SoundType.BallMove);
    }
}
