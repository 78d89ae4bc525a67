/*
 * Debug panel actions that unlock and save all balls, load test coins and scores, unlock practice
 * mode, turn off review prompts, force crash reports and wipe saved data.
 */
using Fabric.Crashlytics;
using FENRADEX.Core.Architecture.WritableData;
using UnityEngine;

public class TestPanelController : MonoBehaviour{
    public void UnlockAllBall()
    {
        Entry.Instance.ballsManager.UnlockAllBalls();
        Entry.Instance.ballsManager.SaveData();
    }

    /// <summary>
    /// Deleting all PlayerPrefs also removes the sound and music switches, but SoundManager keeps
    /// the values it already read.
    /// </summary>
    public void ClearData()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        WritableDataManagerProvider.GetManager().DeleteAllData();
    }

    public void MassiveCoins()
    {
        Entry.Instance.coinsManager.SetTestCoins();
    }

    public void MassiveArcade()
    {
        Entry.Instance.scoreManager.SetTestData();
    }

    public void DisableNativeReviewRequest()
    {
        NativeReviewRequest.disableNativeRequest = true;
    }

    public void AddCurrentScore(int amount)
    {
        Entry.Instance.scoreManager.AddScore(amount);
        BallFlapper.skipNextInput = true;
    }

    public void UnlockPracticeMode()
    {
        PracticeModeAvailability.IsAvailable = true;
    }
    
    public void CauseCrash(){
        Crashlytics.Crash();
        Crashlytics.ThrowNonFatal();
    }
}
