/*
 * Moves the main camera by a fresh random x and y offset every frame for duration seconds, then
 * restores its position. PlayShake stops any running shake first and puts the camera back, so
 * repeated calls restart it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomShake : MonoBehaviour {

    public bool test;

    public float duration = 0.5f;
    public float magnitude = 0.1f;

    private bool shaking;

    private Vector3 originalCamPos;

    public void PlayShake() {

        StopAllCoroutines();
        // A shake cut short puts the camera back before the next one records its position.
        if (shaking) {

            Camera.main.transform.position = originalCamPos;

        }
        // The coroutine is started by name, so it must keep the name Shake.
        StartCoroutine("Shake");

    }

    private void Update() {

        if (test) {

            test = false;

        }

    }

    private IEnumerator Shake() {

        shaking = true;

        float elapsed = 0.0f;
        originalCamPos = Camera.main.transform.position;

        while (elapsed < duration) {

            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            // Full strength until 75%, then a fade; at 90%, damper is 0.4.
            float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);

            // map noise to [-1, 1]
            float x = Random.value * 2.0f - 1.0f;
            // Each frame draws values independent of the last, so the motion jitters rather than
            // glides. With magnitude 0.1 at full strength, x lies between -0.1 and 0.1.
            float y = Random.value * 2.0f - 1.0f;

            x *= magnitude * damper;
            y *= magnitude * damper;

            Camera.main.transform.position = new Vector3(x, y, 0) + originalCamPos;

            yield return null;

        }

        Camera.main.transform.position = originalCamPos;

        shaking = false;

    }

}
