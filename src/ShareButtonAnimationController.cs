/*
 * On enable, tells the animator whether the current game set a new record.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class ShareButtonAnimationController : MonoBehaviour {

	public void OnEnable () {
		GetComponent<Animator>().SetBool("IsNewRecord", Entry.Instance.scoreManager.IsCurrentlyNewHighScore);
	}
}
