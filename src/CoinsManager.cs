/*
 * Keeps the saved coin total in PlayerPrefs under "Coins", plus a separate tally for the game in
 * progress. Game-stage changes drive the tally. Entering Playing from NotInGame clears it, and any
 * change into NotInGame adds it to the total, clears it and saves. AddCoins and SpendCoins change
 * the total and save at once. Total changes raise OnTotalCoinsChanged, and tally changes raise
 * OnCurrentGameCoinsChanged.
 */
using System;
using UnityEngine;

public class CoinsManager : MonoBehaviour
{
    [Header("Test")]
    [SerializeField]
    private int TEST_totalCoins;

    private bool isLoaded;

    private int totalCoins;

    private int currentGameCoins;

    public event Action OnCurrentGameCoinsChanged;

    public event Action OnTotalCoinsChanged;

    private const string CoinsKey = "Coins";

    [SerializeField]
    private int initialCoins = 10;

    /// <summary>
    /// The getter loads on first use, so reads made before Awake still see the stored value.
    /// </summary>
    public int TotalCoins
    {
        get
        {
            if (!isLoaded)
            {
                Load();
            }

            return totalCoins;
        }
        private set
        {
            totalCoins = value;
            OnTotalCoinsChanged?.Invoke();
        }
    }

    public int CurrentGameCoins
    {
        get
        {
            return currentGameCoins;
        }
    }

    public void Awake()
    {
        Load();

        Entry.Instance.gameStages.OnStageChanged += GameStages_OnStageChanged;
    }

    public void AddCurrentGameCoins(int amount)
    {
        currentGameCoins += amount;
        OnCurrentGameCoinsChanged?.Invoke();
    }

    private void GameStages_OnStageChanged(
        GameStages.Stage oldStage,
        GameStages.Stage newStage)
    {
        // Only a fresh start from NotInGame resets the tally. Other moves into Playing keep it.
        if (newStage == GameStages.Stage.Playing && oldStage == GameStages.Stage.NotInGame)
        {
            currentGameCoins = 0;
        }
        
        if (newStage == GameStages.Stage.NotInGame)
        {
            SaveCurrentGameCoins();
        }
    }

    private void Load()
    {
        // When no value is stored yet, the total starts at initialCoins.
        totalCoins = PlayerPrefs.GetInt(CoinsKey, initialCoins);
        isLoaded = true;
    }

    private void SaveCurrentGameCoins()
    {
        TotalCoins += currentGameCoins;
        currentGameCoins = 0;
        SaveCoins();
    }

    private void SaveCoins()
    {
        PlayerPrefs.SetInt(CoinsKey, totalCoins);
        PlayerPrefs.Save();
    }

    public void AddCoins(int amount)
    {
        TotalCoins += amount;
        SaveCoins();
    }
    
    public void SpendCoins(int amount)
    {
        TotalCoins -= amount;
        SaveCoins();
    }

    [ContextMenu("SetTestCoins")]
    public void SetTestCoins()
    {
        // Writes the field directly, so OnTotalCoinsChanged is not raised. The value is still
        // saved.
        totalCoins = TEST_totalCoins;
        SaveCoins();
    }
}
