/*
 * Points the camera's TweenPosition at the CamTargetPosController transform during play or the
 * continue screen. On GameManager state changes it recentres on the main or restart screen and
 * stops the tween on failure. Awake reads other singletons, so they must exist by then.
 */
using UnityEngine;

public class CameraController : Singleton<CameraController>
{

    TweenPosition tween;
    GameManager gameManager;

    Transform targetPos;

    void Awake()
    {
        tween = GetComponent<TweenPosition>();
        gameManager = Singleton<GameManager>.Instance;

        targetPos = Singleton<CamTargetPosController>.Instance.transform;

        Singleton<GameManager>.Instance.gameStateChangedEvent += (prevState, newState) =>
        {

            if (newState == GameManager.State.MainScreen || newState == GameManager.State.RestartScreen)
            {
                // Zeroes x on both the camera and its target so the next run starts centred.
                transform.SetX(0);
                targetPos.SetX(0);
            }
            else if (newState == GameManager.State.Failed)
            {
                tween.StopTween();
            }

        };
    }

    // Update is called once per frame
    public void Update()
    {
        var gameState = gameManager.GameState;

        if (gameState == GameManager.State.Playing || gameState == GameManager.State.ContinueGameScreen)
        {
            UpdateCameraPosition();
        }

    }

    public void UpdateCameraPosition()
    {
        // Only sets the tween's destination; the TweenPosition component does the moving.
        tween.TargetPos = targetPos.position;
    }

}
