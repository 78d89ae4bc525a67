/*
 * Stores the player's ball collection as writable data: unlock flags per ball, the selected ball
 * id, and the count of unseen new balls. The two editor menu actions flip every unlock flag in
 * place.
 */
using System.Collections.Generic;
using UnityEngine;
using FENRADEX.Core.Architecture.WritableData;

[CreateAssetMenu(fileName = "BallsManager", menuName = "BBB/BallsManager")]
public class BallsManager : WritableScriptableObject<BallsState> {

    [ContextMenu("Unlock All Balls")]
    public void UnlockAllBalls() {

        // Edits the list from Data in place, so only existing entries change and none are added.
        List<bool> unlockStates = Data.UnlockStates;

        for (int i = 0; i < unlockStates.Count; i++) {

            unlockStates[i] = true;

        }

    }

    [ContextMenu("Lock All Balls")]
    public void LockAllBalls() {

        List<bool> unlockStates = Data.UnlockStates;

        for (int i = 0; i < unlockStates.Count; i++) {

            unlockStates[i] = false;

        }

    }

}

[System.Serializable]
public class BallsState {

    [SerializeField]
    private int currentBallId;

    public int AvailableCount {
        get {

            int count = 0;

            // Counts true flags; for example, [true, false, true] gives 2.
            foreach (var state in unlockStates) {

                if (state) {

                    count++;

                }

            }

            return count;

        }
    }

    public int CurrentBallId {
        get { return currentBallId; }
        set { currentBallId = value; }
    }

    [SerializeField]
    private List<bool> unlockStates = new List<bool>();

    public List<bool> UnlockStates {
        get { return unlockStates; }
    }

    [SerializeField]
    private int newBallsCount;

    public int NewBallsCount {
        get { return newBallsCount; }
        // Negative values clamp to zero, so setting -3 stores 0.
        set { newBallsCount = Mathf.Max(value, 0); }
    }

}
