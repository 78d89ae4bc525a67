/*
 * Keeps the AudioSource on the same object muted whenever sound effects are off. Start reads the
 * current setting and then follows later changes through SoundManager's static event. OnDestroy
 * unsubscribes so the event keeps no destroyed component.
 */
using UnityEngine;

namespace EVROLIN{
    [RequireComponent(typeof(AudioSource))]
    public class SoundEffectController: MonoBehaviour{
        private AudioSource audioSource;
        private void Start()
        {
            audioSource = GetComponent<AudioSource>();
            audioSource.mute = !EVROLIN.SoundManager.EffectOn;
            EVROLIN.SoundManager.OnAudioSettingChange += SoundManager_OnAudioSettingChange;
        }

        private void SoundManager_OnAudioSettingChange()
        {
            audioSource.mute = !EVROLIN.SoundManager.EffectOn;
        }

        public void OnDestroy()
        {
            EVROLIN.SoundManager.OnAudioSettingChange -= SoundManager_OnAudioSettingChange;
        }
    }
}
