/*
 * Keeps the ParticleSystem on the same GameObject moving while the game is paused by stepping it
 * by hand with unscaled time. Normal playback resumes once the time scale returns.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleSystemUnscaledTime : MonoBehaviour
{
    ParticleSystem particleSystem;
    bool isSimulating;
    private void Awake()
    {
        particleSystem = GetComponent<ParticleSystem>();
    }

    private void Update()
    {
        //when Time.timeScale == 0 simulate the particle
        if (Time.timeScale < 0.01f)
        {
            isSimulating = true;
            //not same, but will look like:
            particleSystem.Simulate(Time.unscaledDeltaTime, true, false);
        }
        else
        {
            // The flag makes Play run only on the first frame after a pause, handing the system
            // back to normal simulation.
            if (isSimulating)
            {
                isSimulating = false;
                particleSystem.Play();
            }
        }
    }
}
