/*
 * Fills seven labels from the statistics data each time the panel is enabled. The text is a
 * snapshot: counts that change while the panel stays open are not shown until it is disabled and
 * enabled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatisticsDisplayer : MonoBehaviour{
    [SerializeField]
    private Text totalGames;
    [SerializeField]
    private Text totalBaskets;
    [SerializeField]
    private Text cleanShots;
    [SerializeField]
    private Text offBoard;
    [SerializeField]
    private Text highShots;
    [SerializeField]
    private Text buzzBeater;
    [SerializeField]
    private Text bestCombo;

    public void OnEnable()
    {
        var data = Entry.Instance.statisticsManager.Data;
        totalGames.text = data.TotalGames.ToString();
        totalBaskets.text = data.TotalBaskets.ToString();
        cleanShots.text = data.CleanShots.ToString();
        offBoard.text = data.OffBoard.ToString();
        highShots.text = data.HighShots.ToString();
        buzzBeater.text = data.BuzzerBeaters.ToString();
        bestCombo.text = data.BestCombo.ToString();
    }
}
