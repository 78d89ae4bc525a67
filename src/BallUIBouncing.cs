/*
 * Bounces a UI element in place by applying constant gravity to its anchored Y. OnEnable takes the
 * current Y as the ground and launches upward at initialYSpeed. Update slows the rise to a stop at
 * the apex, then speeds the fall and relaunches on landing.
 */
using UnityEngine;

public class BallUIBouncing : MonoBehaviour {

    [SerializeField]
    private float gravityMagnitude;
    [SerializeField]
    private float initialYSpeed;

    [Header("Editor")]
    [SerializeField]
    private float editor_maxHeight;
    [SerializeField]
    private float editor_maxHeightTime;

    private bool isGoingUp;
    private float groundY;

    private float currentYSpeed;

    private RectTransform rectTransform;

    public void Awake() {

        rectTransform = GetComponent<RectTransform>();

    }

    public void OnEnable() {

        isGoingUp = true;
        currentYSpeed = initialYSpeed;
        groundY = rectTransform.anchoredPosition.y;

    }

    public void Update() {

        Vector2 anchoredPosition = rectTransform.anchoredPosition;

        float posY = anchoredPosition.y;

        if (isGoingUp) {

            // MoveTowards lands exactly on 0, so the equality test below reliably ends the rise.
            currentYSpeed = Mathf.MoveTowards(currentYSpeed, 0f, gravityMagnitude * Time.deltaTime);
            posY += currentYSpeed * Time.deltaTime;

            if (currentYSpeed == 0) {

                isGoingUp = false;

            }

        } else {

            currentYSpeed += gravityMagnitude * Time.deltaTime;
            // MoveTowards stops at groundY, so the element never sinks below its start and the
            // exact landing check succeeds.
            posY = Mathf.MoveTowards(posY, groundY, currentYSpeed * Time.deltaTime);

            if (posY == groundY) {

                isGoingUp = true;
                currentYSpeed = initialYSpeed;

            }

        }

        anchoredPosition.y = posY;
        rectTransform.anchoredPosition = anchoredPosition;

    }

    /// <summary>
    /// Uses h = v·t/2 and v = g·t. For a height of 100 reached in 0.5 s, the initial speed is 400
    /// and the gravity is 800.
    /// </summary>
    [ContextMenu("ComputeParameters")]
    private void ComputeParameters() {

        //computes the gravity and initial speed needed to compute the action

        initialYSpeed = 2f * editor_maxHeight / editor_maxHeightTime;

        gravityMagnitude = 2f * editor_maxHeight / (editor_maxHeightTime * editor_maxHeightTime);

    }

}
