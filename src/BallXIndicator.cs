/*
 * Shows a marker for the ball while it is at or above ballMinHeight. Awake caches the ball
 * transform and the height span up to the limiter's maxY. OnEnable copies the current ball's
 * sprite into the mini ball. Each frame, Update moves the marker to the ball's x, copies the
 * ball's rotation, and fills a colored gauge by height.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallXIndicator : MonoBehaviour {

    [SerializeField]
    private GameObject indicator;
    [SerializeField]
    private GameObject miniBallObject;
    [SerializeField]
    private float ballMinHeight;

    [SerializeField]
    private Image miniBallImage;
    [SerializeField]
    private Image heightFillImage;

    [SerializeField]
    private Color minHeightColor;
    [SerializeField]
    private Color maxHeightColor;

    private Transform ballTransform;

    private float ballOverDistance;

    public void Awake() {

        ballTransform = Entry.Instance.ballGameObject.transform;
        // This span divides the height in Update, so maxY must exceed ballMinHeight.
        ballOverDistance = Entry.Instance.ballGameObject.GetComponent<BallHeightLimiter>().maxY - ballMinHeight;

    }

    public void OnEnable() {

        int id = Entry.Instance.ballsManager.Data.CurrentBallId;
        Sprite sprite = Entry.Instance.ballsInfo.GetSprite(id);
        miniBallImage.sprite = sprite;

    }

    private void Update() {

        Vector3 ballPosition = ballTransform.position;

        if (ballPosition.y >= ballMinHeight) {

            //compute and set the position

            Vector3 indicatorPosition = indicator.transform.position;
            indicatorPosition.x = ballPosition.x;
            indicator.transform.position = indicatorPosition;

            //compute and set the rotation of the mini ball

            miniBallObject.transform.localRotation = ballTransform.localRotation;

            //compute and set the fill of the mini ball and the color of the fill

            float heightAlpha = (ballPosition.y - ballMinHeight) / ballOverDistance;

            // heightAlpha is the fraction of the span climbed. With ballMinHeight 5 and maxY 15, a
            // ball at y 8 gives 0.3: a 30% fill, 30% of the way toward maxHeightColor. Both
            // fillAmount and Color.Lerp clamp to 0..1.
            heightFillImage.fillAmount = heightAlpha;
            heightFillImage.color = Color.Lerp(minHeightColor, maxHeightColor, heightAlpha);

            indicator.SetActive(true);

        } else {

            indicator.SetActive(false);

        }

    }

}
