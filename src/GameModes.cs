/*
 * Holds the selected game mode, saves it to PlayerPrefs, announces changes through
 * OnGameModeChanged, and decides whether Wind is unlocked.
 */
using System;
using FMod;
using UnityEngine;

public class GameModes : MonoBehaviour
{
  private const string GameModeKey = "GameMode";
  public enum GameMode
  {
    Time,
    Arcade,
    Wind,
    Practice
  }

  public event Action OnGameModeChanged;

  private bool isLoadedFromDisk;

  [SerializeField]
  private GameMode mode = GameMode.Arcade;

  [SerializeField]
  private int arcadeHighScoreToUnlockWindMode = 150;

  public GameMode Mode
  {
    get
    {
      // While isLoadedFromDisk is false, each read reloads from PlayerPrefs, with the serialized
      // mode as the default when no key is stored.
      if(!isLoadedFromDisk)
      {
        this.mode = (GameMode)PlayerPrefs.GetInt(GameModeKey, (int)this.mode);
      }
      return this.mode;
    }
    set
    {
      this.mode = value;
      PlayerPrefs.SetInt(GameModeKey, (int)value);
      // Fires on every assignment, even when the value is unchanged.
      if (OnGameModeChanged != null)
      {
        OnGameModeChanged();
      }
    }
  }

  public int ArcadeHighScoreToUnlockWindMode { get { return this.arcadeHighScoreToUnlockWindMode; } }
  public bool IsWindModeAvailable()
  {
    // Reaching the threshold exactly unlocks Wind: 150 against 150 passes.
    return Entry.Instance.scoreManager.HighScoreArcade >= this.ArcadeHighScoreToUnlockWindMode;
  }
}
