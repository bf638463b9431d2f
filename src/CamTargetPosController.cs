/*
 * While playing, pans the camera target sideways by the touch delta divided by cameraMovementCoef,
 * using BallController and GameManager instances cached in Start.
 */
using UnityEngine;

public class CamTargetPosController : Singleton<CamTargetPosController>
{
    public int cameraMovementCoef;

    Vector3 pos;

    BallController ball;
    GameManager gameManager;

    void Start()
    {
        ball = Singleton<BallController>.Instance;
        gameManager = Singleton<GameManager>.Instance;

    }

    // Update is called once per frame
    public void Update()
    {
        if (gameManager.GameState != GameManager.State.Playing) return;

        float horizontalMove = Singleton<InputManager>.Instance.DeltaTouchX;

        float moveDelta = (horizontalMove / cameraMovementCoef);

        Vector3 newPos = transform.position;
        newPos.x += moveDelta;

        // Stands still while ballIsNearBorder is set, so the camera stops when the ball's move is
        // rejected at the border.
        if (!ball.ballIsNearBorder)
        {
            transform.position = newPos;
        }

    }
}
