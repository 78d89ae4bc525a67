/*
 * A serializable clip-and-volume pair. Play sends it through the shared SoundFxPlayer pool, so an
 * instance of that player must exist.
 */
using UnityEngine;

namespace EVROLIN{
    [System.Serializable]
    public struct SoundEffect{
        [SerializeField]
        private AudioClip audioClip;
        [SerializeField, Range(0, 1)]
        public float volume;
        public void Play()
        {
            SoundFxPlayer.Instance.PlaySoundFx(audioClip,volume);
        }
    }
}
