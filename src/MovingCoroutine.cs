/*
 * Coroutine helpers that slide a transform's local or world position, or a UI rect's anchored
 * position, from one point to another over a set duration. Each frame the timer moves forward by
 * one frame's delta, the position is interpolated linearly, and the coroutine yields. Callers run
 * the returned enumerators with StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovingCoroutine {

	public static IEnumerator MoveLocal(Transform transform, Vector3 fromPos, Vector3 toPos, float duration, bool unscaledTime = false, float startProgression = 0.0f, System.Action callback = null) {
		// startProgression is a 0..1 fraction turned into elapsed seconds; for example 0.25 with a
		// 2 second duration starts the timer at 0.5, a quarter of the way along.
		float progression = startProgression * duration;
		
		// If duration is zero or negative the loop body never runs, so the transform is not moved
		// at all.
		while (progression < duration) {
			// MoveTowards caps the timer at duration, so the last frame lands exactly on toPos
			// instead of overshooting; unscaled time keeps the move going while Time.timeScale is
			// zero.
			progression = Mathf.MoveTowards(progression, duration, unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
			transform.localPosition = Vector3.Lerp(fromPos, toPos, progression / duration);
			yield return null;
		}

		if (callback != null) {
			callback();
		}
	}

	public static IEnumerator MoveWorld(Transform transform, Vector3 fromPos, Vector3 toPos, float duration, bool unscaledTime = false, float startProgression = 0.0f, System.Action callback = null) {
		float progression = startProgression * duration;
		
		while (progression < duration) {
			progression = Mathf.MoveTowards(progression, duration, unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime);
			transform.position = Vector3.Lerp(fromPos, toPos, progression / duration);
			yield return null;
		}

		if (callback != null) {
			callback();
		}
	}

	public static IEnumerator MoveUI(RectTransform rectTransform, Vector2 fromPos, Vector2 toPos, float duration) {
		float progression = 0.0f;
		
		while (progression < duration) {
			progression = Mathf.MoveTowards(progression, duration, Time.deltaTime);
			rectTransform.anchoredPosition = Vector2.Lerp(fromPos, toPos, progression / duration);
			yield return null;
		}
	}
}
