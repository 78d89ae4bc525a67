/*
 * Shows the wing object for duration seconds each time the game clock reports a revive. A
 * coroutine turns the wing on, waits, then turns it off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SecondChanceWingController : MonoBehaviour {

    [SerializeField]
    private GameObject wingObject;

    [SerializeField]
    private float duration = 1f;

    public void Start() {

        Entry.Instance.gameClock.OnRevived += GameClock_OnRevived;

    }

    private void GameClock_OnRevived() {

        StartCoroutine(ShowWing());

    }

    private IEnumerator ShowWing() {

        wingObject.SetActive(true);

        // WaitForSeconds uses scaled time, so a slowed time scale stretches the display.
        yield return new WaitForSeconds(duration);

        wingObject.SetActive(false);

    }

}
