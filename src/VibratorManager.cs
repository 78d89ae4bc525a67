/*
 * Keeps the vibration on/off setting in PlayerPrefs and vibrates the handheld only while the
 * setting is on.
 */
using UnityEngine;

public static class VibratorManager
{
	private const string IS_VIBRATION_ON_KEY = "IsVibrationOn";

	/// <summary>
	/// The static constructor replaces this default with the saved value, which counts as on when
	/// nothing has been saved.
	/// </summary>
	private static bool isVibrationOn = true;
	public static bool IsVibrationOn
	{
		get
		{
			return isVibrationOn;
		}
		set
		{
			isVibrationOn = value;

			// Stored as 1 or 0 and saved right away.
			PlayerPrefs.SetInt(IS_VIBRATION_ON_KEY, isVibrationOn ? 1 : 0);
			PlayerPrefs.Save();
		}
	}

    static VibratorManager()
    {
        isVibrationOn = PlayerPrefs.GetInt(IS_VIBRATION_ON_KEY, 1) == 1;
    }
	
	public static void TryVibrating()
	{
		if (isVibrationOn)
		{
			Handheld.Vibrate();
		}
	}
}
