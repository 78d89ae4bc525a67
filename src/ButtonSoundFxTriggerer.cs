/*
 * Plays the assigned audio source whenever the Button on the same object is clicked. The listener
 * is added in Start and never removed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSoundFxTriggerer : MonoBehaviour {

    [SerializeField]
    private AudioSource audioSource;

    private void Start() {

        GetComponent<Button>().onClick.AddListener(OnClick);

    }

    private void OnClick() {

        audioSource.Play();

    }

}
