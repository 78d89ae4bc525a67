/*
 * Shakes the main camera with noise-driven x and y offsets for a set duration, then restores its
 * position. Callers use the default parameters or pass their own. While a shake runs, the shaking
 * flag blocks new ones until the coroutine clears it at the end, or OnEnable does after a disable
 * cut the shake short. Ticking test in the Inspector plays the default shake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PerlinShake : MonoBehaviour {

    [SerializeField]
    private ShakeParameter defaultShakeParameter = new ShakeParameter() { duration = 0.5f, speed = 1f, magnitude = 0.2f, minNoise = 0.2f};

    public ShakeParameter DefaultShakeParameter {
        get => defaultShakeParameter;
        private set => defaultShakeParameter = value;
    }

    public bool test;

    private bool shaking;

    private Vector3 originalCamPos;

    public void OnEnable() {

        // A shake cut short when the object was disabled puts the camera back and lets new ones in.
        if (shaking) {

            Camera.main.transform.position = originalCamPos;

            shaking = false;

        }

    }

    public void PlayShakeDefault() {

        PlayShake(DefaultShakeParameter);

    }

    public void PlayShake(ShakeParameter shakeParameter) {

        // Requests made while shaking are dropped, not queued or restarted.
        if (!shaking) {

            StartCoroutine(Shake(shakeParameter));

        }

    }

    private void Update() {

        if (test) {

            test = false;

            PlayShakeDefault();

        }

    }

    private IEnumerator Shake(ShakeParameter shakeParameter) {

        //inline dereferences to avoid performance penalty on each iteration of this function

        float duration = shakeParameter.duration;
        float speed = shakeParameter.speed;
        float minNoise = shakeParameter.minNoise;
        float magnitude = shakeParameter.magnitude;

        // Set only after the parameters are read and cleared only after the camera is restored, so
        // it covers the whole shake.
        shaking = true;

        float elapsed = 0.0f;
        originalCamPos = Camera.main.transform.position;

        float randomStart = Random.Range(-1000.0f, 1000.0f);

        while (elapsed < duration) {

            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            // Fading starts halfway: damper is 1 at 25%, 0.5 at 75%, and 0 at 100%.
            float damper = 1.0f - Mathf.Clamp(2.0f * percentComplete - 1.0f, 0.0f, 1.0f);

            // map noise to [-1, 1]
            float alpha = randomStart + speed * percentComplete;
            // The same alpha samples along the x axis for x and the y axis for y, giving two
            // different curves. The random start picks a new stretch of noise for each shake.
            float x = (Util.Noise.GetNoise(alpha, 0, 0) * 2 - 1);
            float y = (Util.Noise.GetNoise(0, alpha, 0) * 2 - 1);

            // Pushes small values out to minNoise while keeping their sign. With minNoise 0.2,
            // -0.05 becomes -0.2 and 0.6 stays 0.6.
            x = Mathf.Clamp(Mathf.Abs(x), minNoise, 1) * Mathf.Sign(x);
            y = Mathf.Clamp(Mathf.Abs(y), minNoise, 1) * Mathf.Sign(y);

            x *= magnitude * damper;
            y *= magnitude * damper;

            // x and y are added to the starting position, so the shake centers on where the camera
            // was.
            Camera.main.transform.position = new Vector3(x, y, originalCamPos.z) + originalCamPos;

            yield return null;

        }

        Camera.main.transform.position = originalCamPos;

        shaking = false;

    }

    /// <summary>
    /// Settings for one shake: duration in seconds, how far along the noise it travels (speed), the
    /// world-unit scale of the offset (magnitude), and the smallest noise fraction before scaling
    /// (minNoise).
    /// </summary>
    [System.Serializable]
    public struct ShakeParameter {

        [SerializeField]
        public float duration;
        [SerializeField]
        public float speed;
        [SerializeField]
        public float magnitude;
        [SerializeField]
        public float minNoise;

    }

}
