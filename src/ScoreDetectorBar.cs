/*
 * Trigger sensor that turns the Player-tagged ball entering or leaving its collider into a
 * ScoreDetector call chosen by barType. The ball's vertical velocity at that moment gives Up, Down
 * or Zero. The enter and exit UnityEvents fire before the detector is called.
 */
using UnityEngine;
using UnityEngine.Events;

public class ScoreDetectorBar : MonoBehaviour {

	private enum BarType {
		Upper = 0,
		Lower = 1,
		HighShot = 2,
		BoardBar = 3,
		DirtyBar = 4
	}

	[SerializeField]
	private ScoreDetector scoreDetector;
	[SerializeField]
	private BarType barType;

	[Space]
	[SerializeField]
	private UnityEvent onEnterPlayer = new UnityEvent();
	[SerializeField]
	private UnityEvent onExitPlayer = new UnityEvent();

	public void OnTriggerEnter2D(Collider2D collision) {
		// Other objects are ignored entirely, including by the UnityEvents.
		if (collision.tag != "Player")
			return;

        this.onEnterPlayer.Invoke();
		// The ball's collider needs an attached Rigidbody2D for its velocity to be read.
		var velocityY = collision.attachedRigidbody.velocity.y;
		var direction = velocityY > 0 ? ScoreDetector.VerticalDirection.Up : (velocityY < 0 ? ScoreDetector.VerticalDirection.Down : ScoreDetector.VerticalDirection.Zero);
		switch (barType) {
			case BarType.Upper:
				scoreDetector.OnEnterUpperBar(direction);
				break;
			case BarType.Lower:
				scoreDetector.OnEnterLowerBar(direction);
				break;
			// Only leaving matters for the high shot bar, and entering a board bar has no case, so
			// neither passes anything on.
			case BarType.HighShot:
				break;
			case BarType.DirtyBar:
				scoreDetector.OnEnterDirtyBar();
				break;
		}
	}

	public void OnTriggerExit2D(Collider2D collision) {
		if (collision.tag != "Player")
			return;

        this.onExitPlayer.Invoke();

		var velocityY = collision.attachedRigidbody.velocity.y;
		var direction = velocityY > 0 ? ScoreDetector.VerticalDirection.Up : (velocityY < 0 ? ScoreDetector.VerticalDirection.Down : ScoreDetector.VerticalDirection.Zero);
		switch (barType) {
			case BarType.Upper:
				scoreDetector.OnExitUpperBar(direction);
				break;
			case BarType.Lower:
				scoreDetector.OnExitLowerBar(direction);
				break;
			case BarType.HighShot:
				scoreDetector.OnExitHighShotBar();
				break;
			case BarType.BoardBar:
				scoreDetector.OnExitBoardBar();
				break;
			case BarType.DirtyBar:
				scoreDetector.OnExitDirtyBar();
				break;
		}
	}
}
