/*
 * Persists whether practice mode is available as a 0/1 PlayerPrefs integer that defaults to
 * unavailable, and raises an event after every assignment, even one that leaves the value
 * unchanged.
 */
using UnityEngine;

public static class PracticeModeAvailability {
	private const string PracticeModeAvailabilityKey = "PracticeModeAvailability";

	public static event System.Action OnAvailabilityChanged;

	public static bool IsAvailable {
		get {
			return PlayerPrefs.GetInt(PracticeModeAvailabilityKey, 0) == 1;
		}
		set {
			PlayerPrefs.SetInt(PracticeModeAvailabilityKey, value ? 1 : 0);
			PlayerPrefs.Save();

			if (OnAvailabilityChanged != null) {
				OnAvailabilityChanged();
			}
		}
	}
}
