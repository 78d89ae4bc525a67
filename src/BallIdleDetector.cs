/*
 * Raises OnBallIdled once the ball stays within groundOffset of the ground for stayDuration
 * seconds during the Freezing stage. Stage changes enable the component, with a reset timer, only
 * for Freezing, and disable it otherwise. After firing, Update disables the component, so the
 * event fires at most once per entry into Freezing.
 */
using UnityEngine;

public class BallIdleDetector : MonoBehaviour {

    public event System.Action OnBallIdled;

    private Transform groundTransform;
    private Rigidbody2D ballRigidbody;

    private GameStages gameStages;

    [SerializeField]
    private float groundOffset = 0.5f;
    [SerializeField]
    private float stayDuration = 0.5f;

    private float stayedDuration = 0f;

    public void Awake() {

        groundTransform = Entry.Instance.groundTransform;
        ballRigidbody = GetComponent<Rigidbody2D>();
        gameStages = Entry.Instance.gameStages;

        gameStages.OnStageChanged += GameStages_OnStageChanged;

    }

    private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage) {

        if (newStage == GameStages.Stage.Freezing) {

            stayedDuration = 0f;
            enabled = true;

        } else {

            enabled = false;

        }

    }

    public void Update() {

        if (IsIdleAtCurrentFrame()) {

            stayedDuration += Time.deltaTime;

        } else {

            // Any frame above the offset restarts the count, so the stay must be continuous.
            stayedDuration = 0f;

        }

        if (stayedDuration >= stayDuration) {

            enabled = false;
            OnBallIdled?.Invoke();

        }

    }

    private bool IsIdleAtCurrentFrame() {

        // Only height above the ground is tested, so a ball rolling along the floor also counts as
        // idle.
        if (transform.position.y - groundTransform.position.y > groundOffset) {

            return false;

        }

        return true;

    }

}
