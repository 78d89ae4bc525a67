/*
 * Launches the ball on each tap or key press during play, throwing it up and to one side with a
 * fixed velocity plus the current wind, and mirroring both for the other side. BakeParameters
 * builds the mirrored velocity, spin and total wind weight once in Awake. The wind is set when the
 * component is enabled and may be re-rolled on each score, by a weighted random choice among the
 * configured winds, according to the game mode; each change raises OnWindChange. A flap also
 * refreshes the trail particles and plays a sound.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using EVROLIN;

public class BallFlapper : MonoBehaviour {
	[Serializable]
	private struct Wind {
	    [SerializeField] public string name;
	    [SerializeField] public Vector2 leftWindMax;
	    [SerializeField] public Vector2 leftWindMin;
	    [SerializeField] public float weight;
	}

	[SerializeField] KeyCode inputKey = KeyCode.Space;
	[SerializeField] Vector2 leftVelocity;
	[SerializeField] float angularSpeed = 6f;

	[Header("Wind mode")]
	[SerializeField] int windChangeInterval = 3;
	[Tooltip("Less than 0 means not testing, use random index")]
	[SerializeField] int testingWindId = -1;

	[SerializeField] List<Wind> winds = new List<Wind>();

	Rigidbody2D ballRigidbody;

	Vector2 rightVelocity;

	float rightAngularVelocity;
	float leftAngularVelocity;

    Vector2 leftWind;

	float windWeightSum;

	GameStages gameStages;
    GameModes gameModes;
    ScoreManager scoreMananger;

	[Header("Particles")]
	[SerializeField]
	ParticleSystem normalTrail;

	[Header("Sound FX")]
	[SerializeField] AudioClip flapSoundFx;

	[Header("Editor")]
	[SerializeField] float editor_maxHeight;
	[SerializeField] float editor_maxHeightTime;
	[SerializeField] float editor_xDistance;

	public static bool practiceWithWind;
	/// <summary>
	/// Static so any instance can set it. The next input that arrives is swallowed and the flag is
	/// cleared.
	/// </summary>
	public static bool skipNextInput = false;

	/// <summary>
	/// Each assignment raises OnWindChange, even when the value has not changed.
	/// </summary>
	public Vector2 LeftWind {
		get { return leftWind; }
		private set {
			leftWind = value;
			if (OnWindChange != null)
				OnWindChange();
		}
	}
    
	public event Action OnWindChange;

	void Awake() {
		ballRigidbody = GetComponent<Rigidbody2D>();
		BakeParameters();
		
		gameStages = Entry.Instance.gameStages;
        gameModes = Entry.Instance.gameModes;
		scoreMananger = Entry.Instance.scoreManager;

		Entry.Instance.scoreManager.OnScore += ScoreManager_OnScore;
	}

	/// <summary>
	/// Runs on every activation, so the wind is reset or rolled again each time the ball is
	/// enabled.
	/// </summary>
	void OnEnable() {
	    InitWind();
    }

	void ScoreManager_OnScore(ScoreDetector scoreDetector, ScoreDetector.ScoreType scoreType, int trickShots, TrickShot finalTrickShot, bool newHighScoreBegin, bool onFireBegin, ScoreAdditionalData additionalData) {
        UpdateWind(false);
	}

	public void SetSkipNextInput() {
	    skipNextInput = true;
	}

	void LateUpdate() {
	    if (GotInput()) {
	        if (!skipNextInput && gameStages.CurrentStage == GameStages.Stage.Playing && !gameStages.IsPausing)
	            Flap();
            // Cleared after any input, so a skip is used up even when that press would not have
            // flapped, for example while paused.
            skipNextInput = false;
        }
	}
	
	void BakeParameters() {
		// The right-side launch is the left one mirrored on x, and the spin flips sign with it.
		rightVelocity = leftVelocity;
		rightVelocity.x *= -1f;

		leftAngularVelocity = angularSpeed;
		rightAngularVelocity = -angularSpeed;

		// This total is the upper bound of the draw in GetRandomLeftWind.
		windWeightSum = 0f;
		foreach (Wind w in winds)
			windWeightSum += w.weight;
	}

	void Flap() {
	    Vector2 wind = LeftWind;
		// Wind is defined for the left-side launch. For the right side its x is negated so it
		// mirrors with the throw; e.g. wind (1, 0.5) becomes (-1, 0.5).
		if (Entry.Instance.hoopsSpawner.IsLastHoopLeft) {
			ballRigidbody.velocity = leftVelocity + wind;
			ballRigidbody.angularVelocity = leftAngularVelocity;
		} else {
		    wind.x *= -1f;
			ballRigidbody.velocity = rightVelocity + wind;
			ballRigidbody.angularVelocity = rightAngularVelocity;
		}

		PlayTrailEffect();
		flapSoundFx.PlayAsSoundFx();
	}

	bool GotInput() {
		// Key press or left mouse button, each counted only on the frame it goes down.
		return Input.GetKeyDown(inputKey) || Input.GetMouseButtonDown(0);
	}

	void InitWind() {
        // Time and Arcade start with no wind, Practice uses wind only when practiceWithWind is
        // set, Wind always rolls one, and any other mode throws.
        switch(gameModes.Mode) {
            case GameModes.GameMode.Time:
            case GameModes.GameMode.Arcade:
                LeftWind = Vector2.zero;
                break;
            case GameModes.GameMode.Practice:
                if (practiceWithWind)
	                UpdateWind(true);
	            else
		            LeftWind = Vector2.zero;
	            break;
	        case GameModes.GameMode.Wind:
	            UpdateWind(true);
	            break;
	        default:
	            throw new NotImplementedException();
        }
	}

	void UpdateWind(bool forceChange) {
		// Called with false on every score, so with windChangeInterval 3 the wind changes only
		// when CurrentBaskets is a multiple of 3; the interval must be non-zero.
		if (forceChange || scoreMananger.CurrentBaskets % windChangeInterval == 0)
			ChangeWind();
	}

	void ChangeWind() {
        // Same mode rules as InitWind, except that Time and Arcade keep the current wind instead
        // of zeroing it.
        switch(gameModes.Mode) {
            case GameModes.GameMode.Time:
            case GameModes.GameMode.Arcade:
                break;
            case GameModes.GameMode.Practice:
                if (practiceWithWind)
                    LeftWind = GetRandomLeftWind();
                break;
            case GameModes.GameMode.Wind:
                LeftWind = GetRandomLeftWind();
                break;
            default:
                throw new NotImplementedException();
	    }
	}

	Vector2 GetRandomLeftWind() {
		// Weighted pick: add up the weights until the running sum reaches the random draw. With
		// weights 1 and 3 the sum is 4, so a draw of 2.5 passes winds[0] (sum 1) and picks
		// winds[1] (sum 4). winds[0] is the default if no entry reaches the draw, and each
		// component is then drawn between that wind's min and max.
		Wind selectedWind = winds[0];
		float ranVal = UnityEngine.Random.Range (0f, windWeightSum);

		float sum = 0;
		for (int i = 0; i < winds.Count; i++) {
			sum += winds[i].weight;
			if (sum >= ranVal) {
				selectedWind = winds[i];
				break;
			}
		}
		return new Vector2(
			UnityEngine.Random.Range(selectedWind.leftWindMin.x, selectedWind.leftWindMax.x),
			UnityEngine.Random.Range(selectedWind.leftWindMin.y, selectedWind.leftWindMax.y));
	}

	void PlayTrailEffect() {
		// Nothing plays while on fire. A trail that has stopped emitting is restarted by switching
		// its object off and on; one that is still emitting is rewound to time 0.
		if (!scoreMananger.IsOnFire) {
			if (!normalTrail.isEmitting) {
				normalTrail.gameObject.SetActive(false);
				normalTrail.gameObject.SetActive(true);
			} else {
				normalTrail.time = 0;
			}
		}
	}

	[ContextMenu("ComputeParameters")]
	void ComputeParameters() {
		// Solves a symmetric arc. Peak height h at time t needs vy = 2h/t and gravity 2h/t^2, and
		// distance d over the full 2t flight gives vx = -d/(2t). E.g. h 2, t 0.5, d 3 give
		// velocity (-3, 8) and gravityScale 16/9.81, about 1.63, with gravity y at -9.81.
		float yVelocity = 2f * editor_maxHeight / editor_maxHeightTime;
		float xVelocity = -editor_xDistance / (2f * editor_maxHeightTime);
		float gravityScale = -2f * editor_maxHeight / ((editor_maxHeightTime * editor_maxHeightTime) * Physics2D.gravity.y);
		leftVelocity = new Vector2(xVelocity, yVelocity);
		GetComponent<Rigidbody2D>().gravityScale = gravityScale;
	}

	[ContextMenu("ChangeWindImdediately")]
	void ChangeWindImdediately() {
		UpdateWind(true);
	}

	[ContextMenu("StopBall")]
	void StopBall() {
		ballRigidbody.velocity = Vector2.zero;
		ballRigidbody.angularVelocity = 0f;
	}
}
