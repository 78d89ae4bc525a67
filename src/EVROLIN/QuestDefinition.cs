/*
 * Serializable inspector data for one achievement: which criterion feeds it, whether progress
 * counts up or keeps the best value, and the target that equals 100 percent.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace EVROLIN {
    [Serializable]
    public struct QuestDefinition {
        [SerializeField] string name;
        [SerializeField, Multiline] string preEarnedDescription;
        [SerializeField, Multiline] string earnedDescription;
        [SerializeField] string id;
        [SerializeField] public string idAndroid;
        [SerializeField] public float targetValue;
        [SerializeField] public QuestCriteria criteria;
        [SerializeField] public QuestCriteriaType criteriaType;

        /// <summary>
        /// Returns id on iPhone and idAndroid on every other platform, including the editor.
        /// </summary>
        public string Id => Application.platform == RuntimePlatform.IPhonePlayer ? id : idAndroid;
    }
}
