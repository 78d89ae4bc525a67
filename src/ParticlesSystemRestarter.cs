/*
 * Extension that restarts a particle system, rewinding its time while it emits and otherwise
 * deactivating and reactivating its GameObject.
 */
using UnityEngine;

public static class ParticlesSystemRestarter {

	public static void ForcePlayFromBegin(this ParticleSystem particlesSystem) {
		if (particlesSystem.isEmitting) {
			particlesSystem.time = 0.0f;
		} else {
			particlesSystem.gameObject.SetActive(false);
			particlesSystem.gameObject.SetActive(true);
		}
	}
}
