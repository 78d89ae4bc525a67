/*
 * An extension that plays any AudioClip through the shared SoundFxPlayer pool, at full volume
 * unless a volume is given.
 */
using UnityEngine;

namespace EVROLIN{
    public static class AudioClipExtension{
        public static void PlayAsSoundFx(this AudioClip audioClip, float volume= 1.0f){
            SoundFxPlayer.Instance.PlaySoundFx(audioClip,volume);
        }
    }
}
