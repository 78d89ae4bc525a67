/*
 * On every score event, plays a Perlin camera shake whose strength is mapped linearly from the
 * ball's current vertical speed. Start subscribes to the score manager and caches the ball's
 * Rigidbody2D, both taken from Entry.Instance, so Entry's Awake must already have run. The speed
 * is clamped into the configured ball range, and its position along that range picks the same
 * position between the shake minimum and maximum.
 */
using FH.Core.Gameplay;
using UnityEngine;

public class CameraShakeTriggerer : MonoBehaviour
{
    [SerializeField]
    private PerlinShake perlinShake;

    [SerializeField]
    private float ballMinYVelMagnitude;

    [SerializeField]
    private float ballMaxYVelMagnitude;

    [SerializeField]
    private float shakeMinMagnitude;

    [SerializeField]
    private float shakeMaxMagnitude;

    private Rigidbody2D ballRigidBody;

    [SerializeField]
    private bool determineBallYVelRange;

    public void Start()
    {
        Entry.Instance.scoreManager.OnScore += ScoreManager_OnScore;
        ballRigidBody = Entry.Instance.ballGameObject.GetComponent<Rigidbody2D>();
    }

    private void ScoreManager_OnScore(
        ScoreDetector scoreDetector,
        ScoreDetector.ScoreType scoreType,
        int trickShots,
        TrickShot finalTrickShot,
        bool newHighScoreBegin,
        bool onFireBegin,
        ScoreAdditionalData additionalData)
    {
        var shakeParameter = perlinShake.DefaultShakeParameter;
        shakeParameter.magnitude = GetShakeMagnitude();
        perlinShake.PlayShake(shakeParameter);
    }

    /// <summary>
    /// With a speed range of 2 to 12 and a shake range of 0.1 to 0.6, a vertical speed of 7 gives
    /// (7-2)/10 = 0.5, then 0.5*0.5+0.1 = 0.35. Clamping keeps the result between the two shake
    /// bounds.
    /// </summary>
    private float GetShakeMagnitude()
    {
        float currentYVel = Mathf.Clamp(Mathf.Abs(ballRigidBody.velocity.y), ballMinYVelMagnitude, ballMaxYVelMagnitude);
        float ballYVelRange = ballMaxYVelMagnitude - ballMinYVelMagnitude;
        float shakeMagnitudeRange = shakeMaxMagnitude - shakeMinMagnitude;
        return ((currentYVel - ballMinYVelMagnitude) / ballYVelRange) * shakeMagnitudeRange + shakeMinMagnitude;
    }

    /// <summary>
    /// Widens the serialized speed bounds so that they include the current vertical speed, and logs
    /// each reading.
    /// </summary>
    private void DetermineBallVelYRange()
    {
        float currentYVel = Mathf.Abs(ballRigidBody.velocity.y);

        Debug.LogFormat("DetermineBallVelYRange: {0}", currentYVel);

        if (currentYVel > ballMaxYVelMagnitude)
        {
            ballMaxYVelMagnitude = currentYVel;
        }

        if (currentYVel < ballMinYVelMagnitude)
        {
            ballMinYVelMagnitude = currentYVel;
        }
    }
}
