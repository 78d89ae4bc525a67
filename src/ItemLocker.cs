/*
 * Shows an item as locked by revealing the lock image and tinting the item with lockedColor, or as
 * unlocked by hiding the lock and resetting the tint to white.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemLocker : MonoBehaviour {

	[SerializeField]
	private Image itemImage;
	[SerializeField]
	private GameObject lockImage;
	[SerializeField]
	private Color lockedColor;

	public void SetLocked(bool locked) {
		lockImage.SetActive(locked);
		itemImage.color = locked ? lockedColor : Color.white;
	}
}
