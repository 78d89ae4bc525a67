/*
 * Shows the current mode's high score and rewrites the text only when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreDisplayer : MonoBehaviour
{
  [SerializeField]
  private Text text;

  private int currentValue;

  private void OnEnable()
  {
    // Forces a rewrite on the first Update after enabling, for any high score other than -1.
    this.currentValue = -1;
  }

	private void Update ()
	{
    int newValue = Entry.Instance.scoreManager.CurrentGameModeHighScore();
    if (newValue != currentValue)
    {
      this.text.text = newValue.ToString();
      this.currentValue = newValue;
    }
	}
}
