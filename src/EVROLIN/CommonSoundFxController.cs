/*
 * Its Play method can be called from UI events and plays its one inspector clip through the shared
 * effects pool.
 */
using UnityEngine;
namespace EVROLIN{
    public class CommonSoundFxController : MonoBehaviour {
        [SerializeField]
        private AudioClip audioClip;
        
        public void Play()
        {
            audioClip.PlayAsSoundFx();
        }
    }
}
