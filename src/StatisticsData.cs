/*
 * A serializable set of lifetime game counters: total games and baskets, counts per trick shot,
 * and the best combo. Each property passes straight through to a private serialized field with no
 * checks, so callers such as StatisticsLogger can increment them directly and any value is
 * accepted. The OffBoard property is backed by the field named offTheBoard.
 */
using UnityEngine;

[System.Serializable]
public class StatisticsData{
    [SerializeField]
    private int totalGames = 0;

    public int TotalGames{
        get{
            return totalGames;
        }

        set{
            totalGames = value;
        }
    }

    [SerializeField]
    private int totalBaskets;

    public int TotalBaskets{
        get{
            return totalBaskets;
        }

        set{
            totalBaskets = value;
        }
    }

    [SerializeField]
    private int cleanShots;

    public int CleanShots{
        get{
            return cleanShots;
        }

        set{
            cleanShots = value;
        }
    }

    [SerializeField]
    private int offTheBoard;

    public int OffBoard{
        get{
            return offTheBoard;
        }

        set{
            offTheBoard = value;
        }
    }

    [SerializeField]
    private int highShots;

    public int HighShots{
        get{
            return highShots;
        }

        set{
            highShots = value;
        }
    }

    [SerializeField]
    private int buzzerBeaters;

    public int BuzzerBeaters{
        get{
            return buzzerBeaters;
        }

        set{
            buzzerBeaters = value;
        }
    }

    [SerializeField]
    private int bestCombo;

    public int BestCombo{
        get{
            return bestCombo;
        }

        set{
            bestCombo = value;
        }
    }
}
