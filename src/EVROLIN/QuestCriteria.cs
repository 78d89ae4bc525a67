/*
 * What an achievement's progress is measured by.
 */
namespace EVROLIN {
    public enum QuestCriteria {
        Basket,
        BestScoreArcade,
        BestScoreWind,
        BestCombo,
        CleanShot,
        OffBoard,
        HighShot,
        BuzzBeater
    }
}
