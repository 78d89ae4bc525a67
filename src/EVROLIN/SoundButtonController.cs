/*
 * A toggle for sound effects that shows one of two objects to match SoundManager.EffectOn. It
 * syncs on every enable, since the setting may change while it is hidden. SwitchSound flips the
 * setting, which saves it and raises the change event, and then syncs again.
 */
using UnityEngine;

namespace EVROLIN{
    public class SoundButtonController: MonoBehaviour{
        [SerializeField]
        private GameObject soundOnObject;
        [SerializeField]
        private GameObject soundOffObject;

        public void OnEnable()
        {
            CorrectObjects();
        }

        private void CorrectObjects()
        {
            if (SoundManager.EffectOn)
            {
                soundOffObject.SetActive(false);
                soundOnObject.SetActive(true);
            }
            else
            {
                soundOffObject.SetActive(true);
                soundOnObject.SetActive(false);
            }
        }

        public void SwitchSound()
        {
            SoundManager.EffectOn = !SoundManager.EffectOn;
            CorrectObjects();
        }
    }
}
