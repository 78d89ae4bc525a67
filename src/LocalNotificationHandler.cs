/*
 * Component whose only method, Start, is empty, so it does nothing at runtime.
 */
using UnityEngine;
using FMod;

public class LocalNotificationHandler : MonoBehaviour {	

	void Start () {
	}
}
