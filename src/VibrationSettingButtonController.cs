/*
 * Toggles the saved vibration setting and shows the matching on or off object. The objects are
 * refreshed on enable and after each switch.
 */
using UnityEngine;

public class VibrationSettingButtonController : MonoBehaviour
{
	[SerializeField]
	private GameObject onObject;
	[SerializeField]
	private GameObject offObject;

	public void OnEnable()
	{
		CorrectObjects();
	}

	private void CorrectObjects()
	{
		if (VibratorManager.IsVibrationOn)
		{
			offObject.SetActive(false);
			onObject.SetActive(true);
		}
		else
		{
			offObject.SetActive(true);
			onObject.SetActive(false);
		}
	}

	public void SwitchVibrationSetting()
	{
		VibratorManager.IsVibrationOn = !VibratorManager.IsVibrationOn;
		CorrectObjects();
	}
}
