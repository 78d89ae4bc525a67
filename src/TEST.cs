/*
 * Debug hooks that log the native review request's result and trigger a cheer on the current
 * background.
 */
using UnityEngine;

public class TEST : MonoBehaviour{
    
    public void RequestReview()
    {
        Debug.LogFormat("NativeReviewRequest: {0}",NativeReviewRequest.RequestReview());
    }

    public void Cheer(bool soundFx)
    {
        Entry.Instance.backgroundManager.CurrentBackgroundController.Cheer(soundFx);
    }
}
