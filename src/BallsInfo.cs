/*
 * Holds the editor-filled list of ball names and sprites, plus the spin cost. Ball ids are indexes
 * into this list, so list order fixes each ball's id.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallsInfo : MonoBehaviour {

    [SerializeField]
    private int spinCost = 200;

    public int SpinCost {
        get { return spinCost; }
        private set { spinCost = value; }
    }

    [SerializeField]
    private List<BallInfo> ballsInfo = new List<BallInfo>();

    /// <summary>
    /// An id outside the list throws ArgumentOutOfRangeException.
    /// </summary>
    public Sprite GetSprite(int ballID) {

        return ballsInfo[ballID].sprite;

    }

    public string GetName(int ballID) {

        return ballsInfo[ballID].name;

    }

    [System.Serializable]
    public struct BallInfo {

        public string name;
        public Sprite sprite;

    }

}
