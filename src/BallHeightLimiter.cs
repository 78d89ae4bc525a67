/*
 * Clamps the object's height to at most maxY every frame.
 */
using UnityEngine;

public class BallHeightLimiter : MonoBehaviour {
	[SerializeField] public float maxY;

	public void Update() {
		Vector3 pos = transform.position;
		if (pos.y > maxY) {
			pos.y = maxY;
			transform.position = pos;
		}
	}
}
