/*
 * Exposes one method that asks Game Center to reset all achievements, passing no completion
 * callback.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace EVROLIN {
    public class ResetAllAchievements : MonoBehaviour {

        public void ResetAll() {
            GameCenterPlatform.ResetAllAchievements(null);
        }
        void Start()
        {
        }

        void Update()
        {

        }
    }
}
