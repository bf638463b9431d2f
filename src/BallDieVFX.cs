/*
 * Toggles the ball between its dead and live looks through the ball's ballDie and resetBall
 * events, subscribed in Start.
 */
using UnityEngine;

public class BallDieVFX : MonoBehaviour
{
    public BallController ball;
    public MeshRenderer ballSprite;
    public SpriteRenderer ballShadow;

    public ParticleSystem ballDieParticle;

    public Animator circleWithHole;

    void Start()
    {
        ball.ballDie += () =>
        {
            ballSprite.enabled = false;
            ballShadow.enabled = false;
            ballDieParticle.Emit(20);
            circleWithHole.gameObject.SetActive(true);
        };

        ball.resetBall += () =>
        {
            ballSprite.enabled = true;
            ballShadow.enabled = true;
            // Only the reset handler restores the scale, setting it to one; the die handler leaves
            // scale as it is.
            this.transform.localScale = Vector3.one;
            circleWithHole.gameObject.SetActive(false);
        };
    }

}
