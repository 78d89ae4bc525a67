/*
 * Hides the ball by deactivating its game object when called.
 */
using UnityEngine;
using EVROLIN;

public class BallHide : MonoBehaviour {
    public void Hide() {
        gameObject.SetActive(false);
    }
}
