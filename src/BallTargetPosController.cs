/*
 * Moves this target sideways each frame from the horizontal touch delta. It converts pixels to
 * world units at the target's depth and adds the camera's own step, rejecting any step that would
 * leave ±BallController.BallMaxPosition.
 */
using UnityEngine;

public class BallTargetPosController : Singleton<BallTargetPosController>
{
    int cameraMovementCoef;
    float screenMoveDeltaToWorldCord;

    void Start()
    {
        cameraMovementCoef = Singleton<CamTargetPosController>.Instance.cameraMovementCoef;
        float distanceTargetToCamera = transform.position.z - Camera.main.transform.position.z;
        // The visible world height at depth d is 2·d·tan(fov/2), and dividing it by the pixel
        // height gives world units per pixel; for example, d 10, fov 60 and 1080 pixels give about
        // 0.0107.
        screenMoveDeltaToWorldCord = 2 * distanceTargetToCamera * Mathf.Tan(Camera.main.fieldOfView * Mathf.Deg2Rad / 2) / Camera.main.pixelHeight;
    }

    // Update is called once per frame
    public void Update()
    {

        float horizontalMove = Singleton<InputManager>.Instance.DeltaTouchX;

        if (System.Math.Abs(horizontalMove) < float.Epsilon) return;

        float moveDelta = (horizontalMove / cameraMovementCoef);

        // Adds the same moveDelta that CamTargetPosController applies, so the ball keeps pace with
        // the camera as it pans.
        float horizontalMoveWorldCords = horizontalMove * screenMoveDeltaToWorldCord + moveDelta;

        Vector3 newPos = transform.position;
        newPos.x += horizontalMoveWorldCords;

        float ballBorderDistance = Mathf.Abs(transform.position.x);

        // The flag ends true only when the ball is inside the limit now but the step would take it
        // outside, and then the move is dropped.
        if (ballBorderDistance < BallController.BallMaxPosition)
        {
            Singleton<BallController>.Instance.ballIsNearBorder = true;
        }

        float newBorderDistance = Mathf.Abs(newPos.x);
        if (newBorderDistance < BallController.BallMaxPosition)
        {
            Singleton<BallController>.Instance.ballIsNearBorder = false;

            transform.position = newPos;
        }
    }

}
