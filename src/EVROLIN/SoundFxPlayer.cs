/*
 * A persistent singleton that plays short effects from a fixed pool of AudioSources in round-robin
 * order, and turns the whole pool on or off from the SoundManager effect setting. Awake keeps only
 * the first instance; later copies are destroyed at once and return before they touch the pool or
 * subscribe. The pool is built before SwitchSoundFx runs, because that method toggles the
 * prototype's parent, and InitAudioSources is what makes that parent this object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EVROLIN{
    public class SoundFxPlayer:MonoBehaviour{
        [SerializeField]
        private AudioSource audioSourcePrototype;

        private List<AudioSource> audioSources;
        [SerializeField]
        private int concurrentSize =15;
        private int headId;
        public static SoundFxPlayer Instance{ get; private set; }

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                DestroyImmediate(gameObject);
                return;
            }
            InitAudioSources();
            SoundManager.OnAudioSettingChange += SoundManager_OnAudioSettingChange;
            SwitchSoundFx();
        }

        private void SoundManager_OnAudioSettingChange()
        {
            SwitchSoundFx();
        }

        private void SwitchSoundFx()
        {
            audioSourcePrototype.transform.parent.gameObject.SetActive(SoundManager.EffectOn);
        }

        private void InitAudioSources()
        {
            audioSources = new List<AudioSource>();
            audioSources.Add(audioSourcePrototype);
            audioSourcePrototype.transform.parent = transform;
            // The prototype is slot 0 and the loop clones the rest, giving concurrentSize sources
            // in all, e.g. 15 with the default.
            for (int i = 1; i < concurrentSize; i++){
                audioSources.Add(Instantiate(audioSourcePrototype, transform));
            }
        }

        public void PlaySoundFx(AudioClip audioClip, float volume)
        {
            //setting tweaks here before palying will save some CPU than set it in inspector
            var audioSource = audioSources[headId];
            audioSource.volume = volume;
            audioSource.clip = audioClip;
            audioSource.Play();
            
            // With 15 sources the sixteenth call reuses the first source and restarts it on the
            // new clip, even if its previous clip is still playing.
            headId++;
            if (headId >= audioSources.Count)
            {
                headId = 0;
            }
        }
    }
}
