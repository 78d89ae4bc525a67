/*
 * Detects a basket from the ball passing two sensor bars, with events fed by ScoreDetectorBar or
 * ScoreDetectorBarCollision. Each exit is kept as the last effective event with its direction and
 * time. A downward exit of the lower bar, soon enough after a downward exit of the upper bar,
 * scores. Other bars only record timestamps, which DetectTrickShots turns into bit flags when the
 * score goes to the static OnScore event and the serialized dispatchers.
 */
using UnityEngine;
using UnityEngine.Events;

public class ScoreDetector : MonoBehaviour {

	[SerializeField]
	private float maxDownwardTime = 0.5f;
	[SerializeField]
	private float maxUpwardTime = 0.5f;

	[Header("Trick shots")]
	[SerializeField]
	[Tooltip("Last time hit high shot bar to when finish downward score")]
	private float maxHighShotTime = 0.5f;
	[SerializeField]
	private float maxBoardTime = 0.5f;
	[SerializeField]
	private float minCleanTime = 2f;
	[SerializeField]
	private float minFastPaceTime = 2f;

	[Space]
	[SerializeField]
	private FENRADEX.Core.Architecture.OrderedEventDispatcher onScore = new FENRADEX.Core.Architecture.OrderedEventDispatcher();
	[SerializeField]
	private FENRADEX.Core.Architecture.OrderedEventDispatcher onDownwardScore = new FENRADEX.Core.Architecture.OrderedEventDispatcher();
	[SerializeField]
	private FENRADEX.Core.Architecture.OrderedEventDispatcher onUpwardScore = new FENRADEX.Core.Architecture.OrderedEventDispatcher();

	public delegate void ScoreHandler(ScoreDetector scoreDetector, ScoreType scoreType, int trickShots);

	public static event ScoreHandler OnScore;

	#region Score events occure

	public void OnEnterUpperBar(VerticalDirection direction)
	{
		this.lastTimeEnterUpperBarDirection = direction;
	}

	public void OnExitUpperBar(VerticalDirection direction)
	{
		// While the ball is still rising from the lower bar, an upward exit of the upper bar keeps
		// that upward state instead of replacing it.
		if (IsGoingUpward() && direction == VerticalDirection.Up && lastTimeEnterLowerBarDirection == VerticalDirection.Up)
		{
            //  Ignore double upward events
		}
        else
        {
            SaveLastEffectiveEvent(BallEvent.ExitUpper, direction);		
        }
	}

	public void OnEnterLowerBar(VerticalDirection direction)
	{
		this.lastTimeEnterLowerBarDirection = direction;
	}

	public void OnExitLowerBar(VerticalDirection direction)
	{
        // With maxDownwardTime 0.5, an upper exit moving down at 10.0 s followed by a lower exit
        // moving down at 10.3 s scores. At 10.6 s the lower exit is only recorded.
        if (IsGoingDownward() && direction == VerticalDirection.Down && lastTimeEnterUpperBarDirection == VerticalDirection.Down)
        {
			DispatchScore(ScoreType.Downward, DetectTrickShots());
        }
        else
        {
            SaveLastEffectiveEvent(BallEvent.ExitLower, direction);
        }
	}

	public void OnExitHighShotBar()
	{
		this.lastTimeExitHighShotBar = Time.time;
	}

	public void OnExitBoardBar()
	{
		// Exits during the descent through the hoop are skipped, so they cannot count toward the
		// off-board window.
		if (!IsGoingDownward())
		{	
			this.lastTimeExitBoardBar = Time.time;
		}
	}

	public void OnEnterDirtyBar()
	{
		this.lastTimeEnterDirtyBar = Time.time;
	}

	public void OnExitDirtyBar()
	{
		if (!IsGoingDownward())
		{
			this.lastTimeExitDirtyBar = Time.time;
		}
	}
	
	#endregion	
	
	/// <summary>
	/// The -999 start values keep the high shot and off-board windows false, and the clean check
	/// true, until the bars are crossed.
	/// </summary>
	private static float lastTimeScore = -999f;
	private float lastTimeExitHighShotBar = -999f;
	private float lastTimeExitBoardBar = -999f;
	private float lastTimeEnterDirtyBar = -999f;
	private float lastTimeExitDirtyBar = -999f;

	/// <summary>
	/// Set on the first dispatch and never cleared, so an instance scores at most once.
	/// </summary>
	private bool scoredOnce = false;

	private bool IsGoingUpward() {
		return this.lastEffectiveBallEvent == BallEvent.ExitLower
			&& this.lastEffectiveBallEventDirection == VerticalDirection.Up
			&& (Time.time - this.lastEffectiveBallEventTime) < this.maxUpwardTime;
	}
	
	private bool IsGoingDownward() {
		return this.lastEffectiveBallEvent == BallEvent.ExitUpper
			&& this.lastEffectiveBallEventDirection == VerticalDirection.Down
			&& (Time.time - this.lastEffectiveBallEventTime) < this.maxDownwardTime;
	}
	
	
	void DispatchScore(ScoreType scoreType, int trickShots) {
		// Cleared first so the same upper exit cannot score twice, even when the dispatch is
		// refused below.
		SaveLastEffectiveEvent(BallEvent.None);

		if (Entry.Instance.gameStages.CurrentStage == GameStages.Stage.NotInGame) {
			return;
		}
				
		if (scoredOnce) {
			return;
		}
		scoredOnce = true;
				
		// The static event is raised before this instance's own dispatchers.
		if (OnScore != null) {
			OnScore(this, scoreType, trickShots);
		}
		
		this.onScore.Dispatch();
		switch (scoreType)
		{
		case ScoreType.Downward:
			this.onDownwardScore.Dispatch();
			break;
		case ScoreType.Upward:
			this.onUpwardScore.Dispatch();
			break;
		}

		lastTimeScore = Time.time;
	}

	void LogTrickShots(int trickShots) {
	}



	private BallEvent lastEffectiveBallEvent = BallEvent.None;
	private float lastEffectiveBallEventTime;
	private VerticalDirection lastEffectiveBallEventDirection = VerticalDirection.NotApplicable;

	private VerticalDirection lastTimeEnterUpperBarDirection = VerticalDirection.NotApplicable;
	private VerticalDirection lastTimeEnterLowerBarDirection = VerticalDirection.NotApplicable;
	
	private enum BallEvent
	{
		EnterUpper,
		ExitUpper,
		EnterLower,
		ExitLower,
		None
	}

	public enum ScoreType
	{
		Downward,
		Upward
	}

	public enum VerticalDirection
	{
		Up,
		Down,
		NotApplicable,
		/// <summary>
		/// Zero comes from trigger bars when vertical speed is exactly 0; NotApplicable is the
		/// initial value and the default for recorded events.
		/// </summary>
		Zero
	}

	private void SaveLastEffectiveEvent (BallEvent ballEvent , VerticalDirection direction = VerticalDirection.NotApplicable) {
		this.lastEffectiveBallEvent = ballEvent;
		this.lastEffectiveBallEventTime = Time.time;
		this.lastEffectiveBallEventDirection = direction;
	}



	private bool IsHighShot() {
		return (Time.time - this.lastTimeExitHighShotBar <= this.maxHighShotTime);
	}

	private bool IsBuzzBeater() {
		return Entry.Instance.gameStages.CurrentStage == GameStages.Stage.Freezing;
	}

	private bool IsOffBoard() {
		return (Time.time - this.lastTimeExitBoardBar <= this.maxBoardTime);
	}

	private bool IsCleanShot() {
		// Entering the dirty bar within minCleanTime seconds before the score removes the clean
		// flag.
		var timeSinceEnterDirtyBar = Time.time - this.lastTimeEnterDirtyBar;
		return timeSinceEnterDirtyBar >= this.minCleanTime;
	}

	private bool IsFastPace() {
		return false;
	}

	private int DetectTrickShots() {
		// Flags combine by OR, so a high shot that is also clean gives 4 | 1 = 5.
		var trickShots = 0;

		if (IsHighShot()) {
			//	High Shot
			trickShots |= 4;
		}
		if (IsBuzzBeater()) {
			//	Buzz Beater
			trickShots |= 8;
		}
		if (IsOffBoard()) {
			//	Offboard Slim-Shot
			trickShots |= 2;
		}
		if (IsCleanShot()) {
			//	Net only
			trickShots |= 1;
		}
		if (IsFastPace()) {
			//	Fast Pace
			trickShots |= 32;
		}

		return trickShots;
	}
}
