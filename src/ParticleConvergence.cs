/*
 * Pulls every live particle of a particle system toward a target transform at a fixed speed each
 * frame, in the editor as well, by copying the particles into a reused buffer, moving them and
 * writing them back.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParticleConvergence : MonoBehaviour {
	
	[SerializeField] private ParticleSystem targetParticleSystem;
	[SerializeField] private Transform targetTransform;
	[SerializeField] private float speed;

	private ParticleSystem.Particle[] particles;

	public void Update() {
		if (targetTransform == null || targetParticleSystem == null) {
			return;
		}

		InitializeIfNeeded();

		// Get ps particles
		int numParticlesAlive = targetParticleSystem.GetParticles(particles);

		Vector3 targetPosition = targetTransform.position;
		for (int i = 0; i < numParticlesAlive; i++) {
			ParticleSystem.Particle particle = particles[i];
			particle.position = Vector3.MoveTowards (particle.position, targetPosition, speed * Time.deltaTime);

			particles [i] = particle;
		}

		targetParticleSystem.SetParticles(particles, numParticlesAlive);
	}

	private void InitializeIfNeeded() {
		// The buffer is sized to the system's maximum particle count so GetParticles can return
		// every live particle, and it is reallocated only when that maximum grows.
		if (particles == null || particles.Length < targetParticleSystem.main.maxParticles) {
			particles = new ParticleSystem.Particle[targetParticleSystem.main.maxParticles];
		}
	}

	public void Reset() {
		targetParticleSystem = GetComponent<ParticleSystem>();
	}
}
