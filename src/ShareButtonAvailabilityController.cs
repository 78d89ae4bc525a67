/*
 * On enable, makes the share button interactable unless the current mode is Practice.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareButtonAvailabilityController : MonoBehaviour {

	[SerializeField] private Button shareButton;

	public void OnEnable () {
		shareButton.interactable = Entry.Instance.gameModes.Mode != GameModes.GameMode.Practice;
	}
}
