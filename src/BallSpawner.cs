/*
 * Returns the ball to where it stood at the first Spawn call and activates it; ResetKinematicState
 * zeroes its velocity and spin.
 */
using UnityEngine;

public class BallSpawner : MonoBehaviour {
	Vector3 spawnPosition;

	bool firstTime = true;

	public void Spawn() {
		if (firstTime) {
			spawnPosition = transform.position;
			firstTime = false;
		}
		gameObject.transform.position = spawnPosition;
		gameObject.SetActive(true);

	}
	
	
	public void ResetKinematicState() {
		Rigidbody2D rb = GetComponent<Rigidbody2D>();
		rb.velocity = Vector2.zero;
		rb.angularVelocity = 0;
	}
}
