/*
 * Drives the mode selector. Each press steps the selected mode, and the panel redraws the label,
 * the high-score visibility, and either the play button or the lock for that mode. Wind stays
 * locked until the Arcade high score reaches the unlock threshold, and Practice stays locked until
 * PracticeModeAvailability reports it. Once Wind is unlocked, a notification shows on enable until
 * the player first steps onto Wind, and a PlayerPrefs flag remembers that step.
 */
using FMod;
using UnityEngine;
using UnityEngine.UI;

public class GameModeButtonController : MonoBehaviour
{
  /// <summary>
  /// PlayerPrefs key that holds 1 once the player has stepped onto Wind after unlocking it.
  /// </summary>
  private const string AwareOfWindModeKey = "AwareOfWindMode";

  [SerializeField]
  private Text displayText;

  [SerializeField]
  private GameObject playButton;

  [SerializeField]
  private GameObject windModeLockObject;

  [SerializeField]
  private GameObject practiceModeLockObject;

  [SerializeField]
  private Text windModeLockPromptText;

  [SerializeField]
  private GameObject windModeUnlockedNotification;

  [SerializeField]
  private GameObject highScoreObject;

  public void Start()
  {
    // Redraws when practice availability changes, so a lock can become a play button while the
    // panel is open.
    PracticeModeAvailability.OnAvailabilityChanged += PracticeModeAvailability_OnAvailabilityChanged;
  }

  private void PracticeModeAvailability_OnAvailabilityChanged()
  {
    this.ShowCurrentMode();
  }

  public void OnEnable()
  {
    this.ShowCurrentMode();
    TryShowWindModeNotification();
  }

  public void SwitchMode()
  {
    // Cycles Arcade to Time to Wind to Practice and back to Arcade. Locked modes are still
    // selected, and ShowCurrentMode shows their lock instead of the play button.
    switch (Entry.Instance.gameModes.Mode)
    {
      case GameModes.GameMode.Time:
        Entry.Instance.gameModes.Mode = GameModes.GameMode.Wind;
        TryDismissWindModeNotification();
        break;
      case GameModes.GameMode.Arcade:
        Entry.Instance.gameModes.Mode = GameModes.GameMode.Time;
        break;
      case GameModes.GameMode.Wind:
        Entry.Instance.gameModes.Mode = GameModes.GameMode.Practice;
        break;
      case GameModes.GameMode.Practice:
        Entry.Instance.gameModes.Mode = GameModes.GameMode.Arcade;
        break;
      default:
        throw new System.NotImplementedException();
    }
    this.ShowCurrentMode();
  }

  /// <summary>
  /// Every branch sets the label, the high-score object and one of the play button or the locks, so
  /// nothing from the previous mode stays visible.
  /// </summary>
  private void ShowCurrentMode()
  {
    switch (Entry.Instance.gameModes.Mode)
    {
      case GameModes.GameMode.Time:
        this.displayText.text = "MODE: TIME";
        ShowPlayButton();
        this.highScoreObject.SetActive(true);
        break;
      case GameModes.GameMode.Arcade:
        this.displayText.text = "MODE: ARCADE";
        ShowPlayButton();
        this.highScoreObject.SetActive(true);
        break;
      case GameModes.GameMode.Wind:
        this.displayText.text = "MODE: WIND";
        if (Entry.Instance.gameModes.IsWindModeAvailable())
        {
          ShowPlayButton();
        }
        else
        {
          ShowWindModeLock();
        }
        this.highScoreObject.SetActive(true);
        break;
      case GameModes.GameMode.Practice:
        this.displayText.text = "MODE: PRACTICE";
        this.highScoreObject.SetActive(false);
        if (PracticeModeAvailability.IsAvailable)
        {
          ShowPlayButton();
        }
        else
        {
          ShowPracticeModeLock();
        }
        break;
      default:
        throw new System.NotImplementedException();
    }
  }

  /// <summary>
  /// Each Show method sets all three objects, leaving exactly one of the play button and the two
  /// locks active.
  /// </summary>
  private void ShowPlayButton()
  {
    this.windModeLockObject.SetActive(false);
    this.practiceModeLockObject.SetActive(false);
    this.playButton.SetActive(true);
  }

  private void ShowWindModeLock()
  {
    this.playButton.SetActive(false);
    this.practiceModeLockObject.SetActive(false);
    this.windModeLockObject.SetActive(true);
    this.windModeLockPromptText.text = string.Format("Get at least <B>{0}</B> best score in Arcade mode to unlock!", Entry.Instance.gameModes.ArcadeHighScoreToUnlockWindMode);
  }

  private void ShowPracticeModeLock()
  {
    this.windModeLockObject.SetActive(false);
    this.playButton.SetActive(false);
    this.practiceModeLockObject.SetActive(true);
  }
  
  private bool IsAlreadyAwareOfWindMode()
  {
    // A missing key reads as 0, meaning not yet aware.
    return PlayerPrefs.GetInt(AwareOfWindModeKey, 0) == 1;
  }

  private void SetAlreadyAwareOfWindMode()
  {
    PlayerPrefs.SetInt(AwareOfWindModeKey, 1);
    PlayerPrefs.Save();
  }

  private void TryShowWindModeNotification()
  {
    if (Entry.Instance.gameModes.IsWindModeAvailable() && !IsAlreadyAwareOfWindMode())
    {
      this.windModeUnlockedNotification.SetActive(true);
    }
    else
    {
      this.windModeUnlockedNotification.SetActive(false);
    }
  }

  private void TryDismissWindModeNotification()
  {
    // Writes the flag only while Wind is unlocked, so passing over a locked Wind leaves the
    // notification for later.
    if (Entry.Instance.gameModes.IsWindModeAvailable() && !IsAlreadyAwareOfWindMode())
    {
      SetAlreadyAwareOfWindMode();
      this.windModeUnlockedNotification.SetActive(false);
    }
  }
}
