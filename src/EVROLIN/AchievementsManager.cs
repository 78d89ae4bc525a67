/*
 * Keeps local progress for each platform achievement and reports it through Unity's Social API. On
 * Awake the first instance becomes a persistent singleton and builds an empty list for every
 * QuestCriteria value. Once the local user is authenticated, achievements load after a real-time
 * delay, and a wrapper is added for each quest definition that is not already completed.
 * UpdateValue then pushes a value to every wrapper under one criterion and drops any that reach
 * 100 percent.
 */
using EVROLIN;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace EVROLIN {
    /// <summary>
    /// Holds one quest definition and its percent complete, starting from the platform's stored
    /// percent or from zero.
    /// </summary>
    public class AchievementWrapper {
        QuestDefinition questDefinition;
        float currentPercentCompleted;

        public AchievementWrapper(QuestDefinition definition, IAchievement achievement) {
            questDefinition = definition;
            currentPercentCompleted = (float)achievement.percentCompleted;
        }

        public AchievementWrapper(QuestDefinition definition) {
            questDefinition = definition;
            currentPercentCompleted = 0f;
        }

        AchievementWrapper() { }

        public bool Completed => currentPercentCompleted >= 100;

        public void UpdateValue(float value) {
            switch(questDefinition.criteriaType) {
                case QuestCriteriaType.Counter:
                    UpdateCounter(value);
                    break;
                case QuestCriteriaType.Milestone:
                    UpdateMilestone(value);
                    break;
            }
        }

        void UpdateCounter(float value) {
            // Counter progress adds up. With targetValue 50, a value of 1 adds 2 percent, so 50
            // calls reach 100.
            float delta = value / questDefinition.targetValue * 100;
            currentPercentCompleted += delta;
            Social.ReportProgress(questDefinition.Id, currentPercentCompleted, null);
        }

        void UpdateMilestone(float value) {
            // Milestone progress keeps the best ratio. With targetValue 200, values 150 then 100
            // leave it at 75 percent.
            float percent = value / questDefinition.targetValue * 100;
            currentPercentCompleted = Mathf.Max(percent, currentPercentCompleted);
            Social.ReportProgress(questDefinition.Id, currentPercentCompleted, null);
        }
    }

    public class AchievementsManager : MonoBehaviour {
        public static AchievementsManager  Instance { get; private set; }
        [SerializeField] List<QuestDefinition> questDefinitions;
        [SerializeField] float loadAchievementsDelayTime = 1f;

        Dictionary<QuestCriteria, List<AchievementWrapper>> achivementsList = 
            new Dictionary<QuestCriteria, List<AchievementWrapper>>();

        public void Awake() {
            // A duplicate manager destroys its own object and returns before building any lists.
            if(Instance == null) {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            } else {
                Destroy(gameObject);
                return;
            }

            InitializeAchievementList();
        }

        public void Start() {
            if (Social.localUser.authenticated) {
                StartCoroutine(LoadAchievementsDelay());
            } else {
                // OnUserAuthenticated unsubscribes itself, so each subscription triggers loading
                // only once.
                FMod.LoginToSocialPlatform.OnUserAuthenticated += OnUserAuthenticated;
                FMod.LoginToSocialPlatform.TryAuthenticate();
            }
        }

        public void UpdateValue(QuestCriteria criteria, float value) {
            var achievementsWrappers = achivementsList[criteria];
            // Walking backward lets RemoveAt drop a finished wrapper without skipping the next
            // one. Before achievements load, the lists are empty and the call does nothing.
            for(int i = achievementsWrappers.Count - 1; i >= 0; i--) {
                achievementsWrappers[i].UpdateValue(value);
                if(achievementsWrappers[i].Completed) {
                    achievementsWrappers.RemoveAt(i);
                }
            }
        }

        void InitializeAchievementList() {
            QuestCriteria[] criteriaValues = Enum.GetValues(typeof(QuestCriteria)).Cast<QuestCriteria>().ToArray();
            foreach(QuestCriteria c in criteriaValues) {
                achivementsList.Add(c, new List<AchievementWrapper>());
            }
        }

        void OnUserAuthenticated() {
            FMod.LoginToSocialPlatform.OnUserAuthenticated -= OnUserAuthenticated;
            StartCoroutine(LoadAchievementsDelay());
        }

        IEnumerator LoadAchievementsDelay() {
            yield return new WaitForSecondsRealtime(loadAchievementsDelayTime);
            LoadAchievements();
        }

        void LoadAchievements() {
            Social.LoadAchievements(OnAchievementsLoaded);
        }

        void OnAchievementsLoaded(IAchievement[] achievements) {
            var dictionary = new Dictionary<string, IAchievement>();
            // Dictionary.Add throws if two loaded achievements share an id.
            foreach (var achievement in achievements)
                dictionary.Add(achievement.id, achievement);

            foreach(QuestDefinition questDefinition in questDefinitions) {
                if(dictionary.TryGetValue(questDefinition.Id, out var achievement)) {
                    // Quests already completed on the platform get no wrapper, and quests the
                    // platform has no record of start at zero.
                    if (!achievement.completed) {
                        achivementsList[questDefinition.criteria].Add(new AchievementWrapper(questDefinition, achievement));
                    }
                }
                else {
                    achivementsList[questDefinition.criteria].Add(new AchievementWrapper(questDefinition));
                }
            }
            // Lets Game Center show its own banner when an achievement completes.
            GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
        }
    }
}
