/*
 * Shakes the main camera along a smooth sine and cosine path for duration seconds, then restores
 * its position. PlayShake stops any running shake first and puts the camera back, so a new call
 * restarts the shake instead of stacking. Ticking test in the Inspector plays one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PeriodicShake : MonoBehaviour {

    public bool test;

    public float duration = 0.5f;

    public float speed = 3.0f;
    public float magnitude = 0.1f;

    private bool shaking;

    private Vector3 originalCamPos;

    public void PlayShake() {

        StopAllCoroutines();
        // A shake cut short puts the camera back before the next one records its position.
        if (shaking) {

            Camera.main.transform.position = originalCamPos;

        }
        // The coroutine is started by name, so it must stay named Shake.
        StartCoroutine("Shake");

    }

    private void Update() {

        if (test) {

            test = false;

            PlayShake();

        }

    }

    private IEnumerator Shake() {

        shaking = true;

        float elapsed = 0.0f;

        float randomStartX = Random.Range(-1000.0f, 1000.0f);
        float randomStartY = Random.Range(-1000.0f, 1000.0f);

        originalCamPos = Camera.main.transform.position;

        while (elapsed < duration) {

            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            // Full strength for the first three quarters, then a linear fade: damper is 1 at 50%,
            // 0.5 at 87.5%, and 0 at 100%.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // map noise to [-1, 1]
            float x = Mathf.Sin(randomStartX + percentComplete * speed);
            // Random starts give each shake its own phase. Speed is the radians covered over the
            // whole shake, so 3 gives about half a cycle.
            float y = Mathf.Cos(randomStartY + percentComplete * speed);

            x *= magnitude * damper;
            y *= magnitude * damper;

            Camera.main.transform.position = new Vector3(x, y, 0) + originalCamPos;

            yield return null;

        }

        Camera.main.transform.position = originalCamPos;

        shaking = false;

    }

}
