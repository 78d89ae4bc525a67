/*
 * Plays the bounce sound on each collision, louder for harder hits.
 */
using System;

using UnityEngine;
using EVROLIN;

public class BallBounceSoundFx : MonoBehaviour {
	[SerializeField] AudioClip bounceSound;
	[Range(0.01f, 1000f)]
	[SerializeField] float maxRelativeVelocitySqrMagnitude;

	void OnCollisionEnter2D(Collision2D collision) {
	    // Lerp clamps its factor, so with a max of 100 a relative speed of 5 gives 25/100 = 0.25,
	    // and 10 or more gives full volume.
	    float volume = Mathf.Lerp(0f, 1f, collision.relativeVelocity.sqrMagnitude/maxRelativeVelocitySqrMagnitude);
	    bounceSound.PlayAsSoundFx(volume);
	}
}
