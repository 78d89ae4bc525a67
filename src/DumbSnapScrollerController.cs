/*
 * A minimal SnapScrollerController that gives the scroller an inspector-set item list and starting
 * index, and only logs the new index whenever the centred item changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class DumbSnapScrollerController: SnapScrollerController{
    [SerializeField]
    private int initialItemId;
    [SerializeField]
    private List<GameObject> itemsList=new List<GameObject>();
    public override SnapScroller.InitialData GetInitialData()
    {
        return new SnapScroller.InitialData(){itemsList=itemsList,currentItemId=initialItemId};
    }
    public override void OnChangeCurrentItem(GameObject currentItemObject, int currentItemId)
    {
        Debug.LogFormat("CurrentItemId={0}",currentItemId);
    }
}
