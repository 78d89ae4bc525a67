/*
 * Hides the score object on enable in Practice mode and shows it in every other mode.
 */
using UnityEngine;

public class HideScoreInPracticeMode : MonoBehaviour
{
  [SerializeField]
  private GameObject gameScoreObject;

  public void OnEnable()
  {
    this.gameScoreObject.SetActive(Entry.Instance.gameModes.Mode != GameModes.GameMode.Practice);
  }
}
