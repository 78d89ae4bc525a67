/*
 * A static store for the sound-effect and music switches, saved in PlayerPrefs as 1 or 0 and on by
 * default when no key exists. Each setter saves right away and raises OnAudioSettingChange, even
 * when the value has not changed. One event covers both switches, so each listener re-reads the
 * flag it cares about.
 */
using System;
using UnityEngine;

namespace EVROLIN{
    public static class SoundManager{
        public static event Action OnAudioSettingChange;
        /// <summary>
        /// Static field initializers run before this body, so the values read here replace the
        /// false initializers below.
        /// </summary>
        static SoundManager()
        {
            effectOn = true;
            musicOn = true;

            effectOn = PlayerPrefs.GetInt("EffectOn", 1) == 1;
            musicOn = PlayerPrefs.GetInt("MusicOn", 1) == 1;
        }

        private static bool effectOn = false;
        public static bool EffectOn{
            get{
                return effectOn;
            }

            set{
                effectOn = value;
                PlayerPrefs.SetInt("EffectOn", effectOn ? 1 : 0);
                PlayerPrefs.Save();
                if (OnAudioSettingChange != null)
                {
                    OnAudioSettingChange();
                }
            }
        }

        private static bool musicOn = false;
        public static bool MusicOn{
            get{
                return musicOn;
            }

            set{
                musicOn = value;
                PlayerPrefs.SetInt("MusicOn",musicOn ? 1 : 0);
                PlayerPrefs.Save();
                if (OnAudioSettingChange != null)
                {
                    OnAudioSettingChange();
                }
            }
        }
    }
}
