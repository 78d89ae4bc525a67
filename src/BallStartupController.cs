/*
 * Activates the ball with physics simulation off for waitFrames frames, then deactivates it and
 * turns simulation back on. The coroutine starts from Awake, so this runs once when the object
 * loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallStartupController : MonoBehaviour {

    [SerializeField]
    private GameObject ballObject;
    [SerializeField]
    private Rigidbody2D ballRigidbody;

    [SerializeField]
    private int waitFrames = 3;

    private void Awake() {

        StartCoroutine(StartupCoroutine());

    }

    private IEnumerator StartupCoroutine() {

        ballRigidbody.simulated = false;
        ballObject.SetActive(true);

        int framesCount = 0;

        // Each yield waits one frame, so with waitFrames 3 the ball is switched off three frames
        // later.
        while (framesCount < waitFrames) {

            framesCount++;
            yield return null;

        }

        ballObject.SetActive(false);
        ballRigidbody.simulated = true;

    }

}
