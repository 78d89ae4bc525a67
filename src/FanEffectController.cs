/*
 * Listens for wind changes on the ball's BallFlapper. In Wind mode, or in Practice with
 * practiceWithWind set, it plays a sound, triggers the fan animation and sets the fan's spin from
 * the left wind's strength.
 */
using FH.Core.Gameplay.HelperComponent;
using UnityEngine;

public class FanEffectController : MonoBehaviour
{
    [SerializeField]
    private AudioSource windChangeSoundFx;

    [SerializeField]
    private Animator fanAnimator;

    [SerializeField]
    private Rotator fanRotator;

    [SerializeField]
    private float fanSpeedFactor;

    private BallFlapper ballFlapper;

    public void Start()
    {
        ballFlapper = Entry.Instance.ballGameObject.GetComponent<BallFlapper>();
        ballFlapper.OnWindChange += BallFlapper_OnWindChange;
    }

    private void BallFlapper_OnWindChange()
    {
        var currentMode = Entry.Instance.gameModes.Mode;
        if (currentMode != GameModes.GameMode.Wind &&
            !(currentMode == GameModes.GameMode.Practice && BallFlapper.practiceWithWind))
        {
            return;
        }

        windChangeSoundFx.Play();
        fanAnimator.SetTrigger("WindChange");
        SetFanSpeed();
    }

    private void SetFanSpeed()
    {
        // A LeftWind magnitude of 3 with a fanSpeedFactor of 20 spins the fan at 60 about z.
        float zAngularSpeed = ballFlapper.LeftWind.magnitude * fanSpeedFactor;
        fanRotator.AngularSpeed = new Vector3(0, 0, zAngularSpeed);
    }
}
