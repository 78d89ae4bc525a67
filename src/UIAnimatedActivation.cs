/*
 * Fades a CanvasGroup in or out to activate or deactivate its object, firing optional events at
 * the start and end of each fade. The object is first forced active so the coroutine can run, and
 * it only receives its target active state when the fade ends. Calls made while a fade is running
 * are ignored. Timing uses unscaled time, so fades still run when the time scale is zero.
 */
using FENRADEX.Core.Architecture;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class UIAnimatedActivation : MonoBehaviour
{
	[Header("Show")]
	[SerializeField]
	private float showDelay;
	[SerializeField]
	private float showDuration = 0.15f;

	[Header("Hide")]
	[SerializeField]
	private float hideDelay;
	[SerializeField]
	private float hideDuration = 0.15f;

	[Space]
	[SerializeField]
	private float visibleAlpha = 1;
	
	[Header("Event")]
	[SerializeField]
	private OrderedEventDispatcher onStartActive;
	[SerializeField]
	private OrderedEventDispatcher onFinishActive;
	[SerializeField]
	private OrderedEventDispatcher onStartInactive;
	[SerializeField]
	private OrderedEventDispatcher onFinishInactive;
		
	private bool isTransiting;

	/// <summary>
	/// forceSameState replays the transition even if the object is already in the requested state.
	/// </summary>
	public void SetGameObjectActive(bool active, bool forceSameState)
	{
		if (isTransiting)
			return;

		if (gameObject.activeSelf == active 
			&& !forceSameState)
			return;

		gameObject.SetActive(true);
		StartCoroutine(SetGameObjectActiveCoroutine(active));
	}

	public void SetGameObjectActive(bool active)
	{
		SetGameObjectActive(active, false);
	}

	public void ForceGameObjectActive(bool active)
	{
		SetGameObjectActive(active, true);
	}

	private void OnDisable()
	{
		StopAllCoroutines();
		isTransiting = false;
	}

	private System.Collections.IEnumerator SetGameObjectActiveCoroutine(bool active)
	{
        if (active)
        {
			if (onStartActive != null)
				onStartActive.Dispatch();
		}
		else
		{
			if (onStartInactive != null)
				onStartInactive.Dispatch();
		}

		isTransiting = true;

		float t = 0;
		float startAlpha = active ? 0 : visibleAlpha;
		float endAlpha = active ? visibleAlpha : 0;
		float delay = active ? showDelay : hideDelay;
		float duration = active ? showDuration : hideDuration;

		var canvasGroup = GetComponent<CanvasGroup>();

		// Lerp at 0 yields startAlpha, so a show starts fully transparent.
		canvasGroup.alpha = Mathf.Lerp(startAlpha, endAlpha, 0);

		yield return new WaitForSecondsRealtime(delay);

		while (t < duration)
		{
			// Example: with a 0.15 s duration and 0.05 s frames, t steps through 0.05, 0.10 and
			// 0.15, and alpha moves a third, two thirds, then all the way.
			t = Mathf.MoveTowards(t, duration, Time.unscaledDeltaTime);
    		
    		canvasGroup.alpha = Mathf.Lerp(startAlpha, endAlpha, t / duration);

			yield return null;
		}

		gameObject.SetActive(active);
		
		// Resets alpha so the object is fully visible if it is later activated without a fade.
		canvasGroup.alpha = visibleAlpha;
		
		isTransiting = false;

        if (active)
        {
			if (onFinishActive != null)
				onFinishActive.Dispatch();
		}
		else
		{
			if (onFinishInactive != null)
				onFinishInactive.Dispatch();
		}
	}
}
