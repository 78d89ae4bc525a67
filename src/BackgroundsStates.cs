/*
 * Stores the selected background index as a saveable asset; other code reads it through Data and
 * persists it with SaveData.
 */
using System;
using UnityEngine;
using FENRADEX.Core.Architecture.WritableData;

[CreateAssetMenu(fileName = "BackgroundsStates", menuName = "BBB/BackgroundsStates")]
public class BackgroundsStates : WritableScriptableObject<BackgroundsStatesData> { }

[Serializable]
public class BackgroundsStatesData {
    [SerializeField] int currentBackgroundId;
    public int CurrentBackgroundId { get { return currentBackgroundId; } set { currentBackgroundId = value; } }
}
