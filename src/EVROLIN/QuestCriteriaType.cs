/*
 * How reported values move an achievement: Counter adds each value, Milestone keeps the best one.
 */
namespace EVROLIN {
    public enum QuestCriteriaType {
        Counter,
        Milestone
    }
}
