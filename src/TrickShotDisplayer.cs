/*
 * Shows a banner panel when a score carries a trick shot or starts a new high score. Start
 * subscribes to the score and stage events, the score handler picks a new-record or a trick-shot
 * coroutine, and both coroutines fill the shared trick-shot and combo texts, then hide them again.
 * A trick shot slides in from the left, pauses at the center and leaves to the right. A new record
 * appears at the center with confetti and a zoom animation. A new banner, or entering the Freezing
 * stage, stops any running banner and hides its texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrickShotDisplayer : MonoBehaviour
{
    [SerializeField]
    private Text trickShotText;
    [SerializeField]
    private Text comboText;

    [SerializeField]
    private float trickShotStayDuration = 1;
    [SerializeField]
    private float newRecordStayDuration = 2;
    [Space][SerializeField]
    private int minHighScoreToShowConfetti = 10;

    [Space][SerializeField]
    private float leftX;
    [SerializeField]
	private float rightX;
    [SerializeField]
	private float centerX;
    
    [Space][SerializeField]
    private float movingDuration;
    
    private ScoreManager scoreManager;
    
    /// <summary>
    /// Built once in Start from the serialized x values and the panel's starting anchored y, so the
    /// slide only ever moves horizontally.
    /// </summary>
    private Vector2 leftPos;
    private Vector2 rightPos;
    private Vector2 centerPos;
    
    private RectTransform rectTransform;

	public void Start()
    {
        scoreManager = Entry.Instance.scoreManager;
        scoreManager.OnScore += ScoreManager_OnScore;
        Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;

        rectTransform = GetComponent<RectTransform>();
        float y = rectTransform.anchoredPosition.y;
        
        leftPos = new Vector2(leftX, y);
        rightPos = new Vector2(rightX, y);
        centerPos = new Vector2(centerX, y);
    }

    /// <summary>
    /// OnEnable runs before Start, so the texts are hidden even before any event is subscribed.
    /// </summary>
    public void OnEnable()
    {
        HideAllTexts();
    }

    private void GameStages_OnStageChanged(GameStages.Stage oldStage, GameStages.Stage newStage)
    {
        if (newStage == GameStages.Stage.Freezing)
        {
            CancelShowingTrickShot(); 
        }
    }

    private void ScoreManager_OnScore(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType, int trickShots, TrickShot finalTrickShot, bool newHighScoreBegin, bool onFireBegin, ScoreAdditionalData additionalData)
    {
        // Scores with neither a trick shot nor a new high score show nothing.
        if (finalTrickShot == TrickShot.None 
            && !newHighScoreBegin)
            return;

        string comboString = GetComboString();
        
        // A new high score below minHighScoreToShowConfetti skips the record banner and shows the
        // trick shot instead, or nothing if there is no trick shot.
        if (newHighScoreBegin && Entry.Instance.scoreManager.CurrentScore >= minHighScoreToShowConfetti)
        {
            CancelShowingTrickShot();
            StartCoroutine(ShowNewRecord(comboString, onFireBegin));
        }
        else if (finalTrickShot != TrickShot.None)
        {
            CancelShowingTrickShot();
            StartCoroutine(ShowTrickShot(TrickShotsNames.GetName(finalTrickShot).ToUpper(), comboString, onFireBegin));
        }
    }

    /// <summary>
    /// Returns null for a combo of 0 or 1, which keeps the combo text hidden. A combo of 3 gives
    /// "3x COMBO", or "ON FIRE! 3x" while the score manager is on fire.
    /// </summary>
    private string GetComboString()
    {
        string comboString = null;

        if (scoreManager.CurrentCombo > 1)
        {
            if (scoreManager.IsOnFire)
                comboString = string.Format("ON FIRE! {0}x", scoreManager.CurrentCombo);
            else
                comboString = string.Format("{0}x COMBO", scoreManager.CurrentCombo);
        }

        return comboString;
    }

    private System.Collections.IEnumerator ShowTrickShot(string trickShot, string combo, bool onFireBegin)
    {
        trickShotText.text = trickShot;
        trickShotText.gameObject.SetActive(true);

        if (combo != null)
        {
            comboText.text = combo;
            comboText.gameObject.SetActive(true);
            comboText.GetComponent<Animator>().SetBool("OnFire", onFireBegin);
        }

        // Rebuilds the layout at once so the panel's size matches the new text before it starts
        // moving.
        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);

        yield return MovingCoroutine.MoveUI(rectTransform, leftPos, centerPos, movingDuration);

        yield return new WaitForSeconds(trickShotStayDuration);

        yield return MovingCoroutine.MoveUI(rectTransform, centerPos, rightPos, movingDuration);

        HideAllTexts();
    }

    private System.Collections.IEnumerator ShowNewRecord(string combo, bool onFireBegin)
    {
        rectTransform.anchoredPosition = centerPos;
        
        trickShotText.text = "NEW RECORD";
        trickShotText.gameObject.SetActive(true);

        if (combo != null)
        {
            comboText.text = combo;
            comboText.gameObject.SetActive(true);
            comboText.GetComponent<Animator>().SetBool("OnFire", onFireBegin);
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(rectTransform);

        var confetti = Entry.Instance.confetti;

        // A confetti effect that is already playing is rewound to its start. Otherwise its object
        // is switched off and on again to start it anew.
        if (confetti.isPlaying)
        {
            confetti.time = 0;
        }
        else
        {
            confetti.gameObject.SetActive(false);
            confetti.gameObject.SetActive(true);
        }

        trickShotText.GetComponent<Animator>().SetTrigger("ZoomOut");
        
        yield return new WaitForSeconds(newRecordStayDuration);
        
        HideAllTexts();
    }

    private void CancelShowingTrickShot()
    {
        // Stops every banner coroutine of this component, including one that is paused in its stay
        // delay.
        StopAllCoroutines();

        HideAllTexts();
    }

    private void HideAllTexts()
    {
        trickShotText.gameObject.SetActive(false);
        comboText.gameObject.SetActive(false);
    }
}
