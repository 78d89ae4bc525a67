using UnityEngine;

public class NativeReviewRequest
{
    public static bool disableNativeRequest = false;

    /// <summary>
    /// Calls platform native API to request review, if platform supports In-App Reviews.
    /// </summary>
    public static bool RequestReview()
    {
        if (disableNativeRequest)
        {
            return false;
        }

        return false;
    }
}
