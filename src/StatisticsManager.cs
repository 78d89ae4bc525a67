/*
 * A creatable asset that holds StatisticsData through WritableScriptableObject, which supplies
 * Data and SaveData.
 */
using FENRADEX.Core.Architecture.WritableData;
using UnityEngine;

[CreateAssetMenu(fileName = "StatisticsManager", menuName = "BBB/StatisticsManager")]
public class StatisticsManager : WritableScriptableObject<StatisticsData>
{
    
}
