/*
 * Serves as a scene-wide registry. Its public fields hold the managers, controllers and objects
 * that other components reach through Entry.Instance.
 */
using FH.Core.Gameplay.HelperComponent;
using EVROLIN;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Entry : MonoBehaviour
{
    public static Entry Instance { get; private set; }

    public string appIdIos;

    public HoopsSpawner hoopsSpawner;

    public GameStages gameStages;

    public GameObject ballGameObject;

    public GameClock gameClock;

    public GameModes gameModes;

    public ScoreManager scoreManager;

    public CoinsManager coinsManager;

    public BallsInfo ballsInfo;

    public BallsManager ballsManager;

    public BackgroundsStates backgroundsStates;

    public BackgroundsManager backgroundManager;

    public RewardAds rewardAds;

    public GetCoinsScreenController getCoinsScreenController;

    public FreeGiftUserDataManager freeGiftUserDataManager;

    public SecondChanceScreenController secondChanceScreenController;
    
    public Transform groundTransform;

    public ParticleSystem confetti;

    public TimeScaleManager timeScaleManager;

    public StatisticsManager statisticsManager;

    public BouncyBasketPurchaser bouncyBasketPurchaser;

    public AchievementsManager achievementsManager;
    
    public void Awake()
    {
        // Instance is only set here. A component that reads Entry.Instance in its own Awake can
        // therefore see null unless this Awake ran first, and a second Entry replaces the first.
        Instance = this;
    }
}
