/*
 * In time mode, every basket with a trick shot other than None adds bonusSeconds to the game clock
 * and shows a "+Ns" label for displayDuration. The label text is built once in Start, so a later
 * change to bonusSeconds does not update it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class TimeModeBonusController: MonoBehaviour{
    [SerializeField]
    private Text bonusText;

    private GameModes gameModes;

    [SerializeField]
    private int bonusSeconds = 1;

    [SerializeField]
    private float displayDuration = 0.5f;

    public void Start()
    {
        bonusText.gameObject.SetActive(false);
        Entry.Instance.scoreManager.OnScore += ScoreManager_OnScore;
        gameModes = Entry.Instance.gameModes;
        bonusText.text = string.Format("+{0}s", bonusSeconds);
    }

    private void ScoreManager_OnScore(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType, int trickShots, TrickShot finalTrickShot, bool newHighScoreBegin, bool onFireBegin, ScoreAdditionalData additionalData)
    {
        if (gameModes.Mode == GameModes.GameMode.Time && finalTrickShot != TrickShot.None)
        {
            Entry.Instance.gameClock.AddTime(bonusSeconds);
            StartCoroutine(ShowBonusText());
        }
    }

    IEnumerator ShowBonusText()
    {
        bonusText.gameObject.SetActive(true);
        // WaitForSeconds runs on scaled time, so while TimeScaleManager slows time the label stays
        // up longer in real seconds.
        yield return new WaitForSeconds(displayDuration);
        bonusText.gameObject.SetActive(false);
    }
}
