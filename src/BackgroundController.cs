/*
 * Base for backgrounds that play a cheer, optionally with sound.
 */
using UnityEngine;

public abstract class BackgroundController : MonoBehaviour {
	public abstract void Cheer(bool soundFx);
}
