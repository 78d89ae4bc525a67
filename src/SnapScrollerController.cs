/*
 * The contract a SnapScroller uses: items at enable, and a callback when the centred item changes.
 */
using UnityEngine;

public abstract class SnapScrollerController : MonoBehaviour {
    public abstract SnapScroller.InitialData GetInitialData();

    public abstract void OnChangeCurrentItem(GameObject currentItemObject, int currentItemId);
}
