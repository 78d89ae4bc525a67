/*
 * Solid-collider version of ScoreDetectorBar: collisions with the Player-tagged ball go to the
 * same ScoreDetector methods by barType, without any UnityEvents.
 */
using UnityEngine;

public class ScoreDetectorBarCollision : MonoBehaviour {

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

	public void OnCollisionEnter2D(Collision2D collision) {
		if (collision.collider.tag != "Player")
			return;

		// Only two directions here: a vertical speed of exactly 0 counts as Up, never Zero as with
		// triggers.
		var direction = collision.rigidbody.velocity.y >= 0 ? ScoreDetector.VerticalDirection.Up : ScoreDetector.VerticalDirection.Down;
		switch (barType) {
			case BarType.Upper:
				scoreDetector.OnEnterUpperBar(direction);
				break;
			case BarType.Lower:
				scoreDetector.OnEnterLowerBar(direction);
				break;
			// As with triggers, entering the high shot or board bar forwards nothing; only their
			// exits do.
			case BarType.HighShot:
				break;
			case BarType.DirtyBar:
				scoreDetector.OnEnterDirtyBar();
				break;
		}
	}

	public void OnCollisionExit2D(Collision2D collision) {
		if (collision.collider.tag != "Player")
			return;

		var direction = collision.rigidbody.velocity.y >= 0 ? ScoreDetector.VerticalDirection.Up : ScoreDetector.VerticalDirection.Down;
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
