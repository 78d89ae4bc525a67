/*
 * Switches the ball between a normal trail and an on-fire trail, and tints the ball sprite to
 * match. Score and stage events from Entry drive the switch. Each handler ends with
 * SetBallTintColor, which reads the on-fire trail's active state, so the tint follows whichever
 * trail was set last. OnEnable resets to the normal trail.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallTrailSwitcher : MonoBehaviour {

    [SerializeField]
    private GameObject normalTrail;
    [SerializeField]
    private GameObject onFireTrail;

    [SerializeField]
    private SpriteRenderer ballSpriteRenderer;

    [SerializeField]
    private Color onFireTintColor = Color.grey;

    public void Start() {

        Entry.Instance.scoreManager.OnScore += ScoreManager_OnScore; ;
        Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;

        SetBallTintColor();

    }

    private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage) {

        bool isOnFire = Entry.Instance.scoreManager.IsOnFire;

        // Only the step from Freezing back to Playing re-syncs both trails with the fire state;
        // other stage changes leave the trails as they are.
        if (newStage == GameStages.Stage.Playing && oldStage == GameStages.Stage.Freezing) {

            normalTrail.SetActive(!isOnFire);
            onFireTrail.SetActive(isOnFire);

        }

        SetBallTintColor();

    }

    private void ScoreManager_OnScore(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType, int trickShots, TrickShot finalTrickShot, bool newHighScoreBegin, bool onFireBegin, ScoreAdditionalData additionalData) {

        if (onFireBegin) {

            normalTrail.SetActive(false);
            onFireTrail.SetActive(true);

        } else {

            // A score that does not begin a fire streak only switches back to the normal trail, and
            // only once the streak has ended.
            if (!Entry.Instance.scoreManager.IsOnFire) {

                normalTrail.SetActive(true);
                onFireTrail.SetActive(false);

            }

        }

        SetBallTintColor();

    }

    public void OnEnable() {

        normalTrail.SetActive(true);
        onFireTrail.SetActive(false);

        SetBallTintColor();

    }

    private void SetBallTintColor() {

        // The tint comes from activeSelf, so this must run after the trails are toggled.
        ballSpriteRenderer.color = onFireTrail.activeSelf ? onFireTintColor : Color.white;

    }

}
