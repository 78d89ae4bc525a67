/*
 * A horizontal carousel that lays items out in a row on x, lets the user drag them with the mouse,
 * and then snaps the nearest item to the centre. Every movement goes through MoveAndScale, which
 * grows and pushes forward whatever lies within half an item spacing of the centre. The controller
 * supplies the items on each enable and is told about a new centred item when a drag ends.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class SnapScroller : MonoBehaviour
{
    /// <summary>
    /// What the controller supplies: the items to arrange and the index of the one centred at the
    /// start.
    /// </summary>
    public struct InitialData
    {
        public List<GameObject> itemsList;
        public int currentItemId;
    }
    
    [Header("Scroller Config")]
    public float minScale = 1.0f;
    public float maxScale = 1.5f;
    public float itemSpace = 3.0f;
    public Vector3 centerPoint;
    public float moveForwardAmount = 2;
    public float swipeThresholdX = 5.0f;
    public float swipeThresholdY = 30.0f;
    public float snapTime = 0.3f;
    [Range(0.1f,100.0f)]
    public float scrollSpeedFactor = 0.25f;
    public Vector3 originalScale = Vector3.one;
    
    [SerializeField]
    SnapScrollerController snapScrollerController;
    
    List<GameObject> itemsList = new List<GameObject>();
    private GameObject currentItem;
    private GameObject lastCurrentItem;

    //the swipe start pos and end pos
    Vector3 startPos;
    Vector3 endPos;

    //the time of swipe begin and end
    private float startTime;
    private float endTime;

    private bool hasMoved = false;

    private void OnEnable()
    {
        var initData = snapScrollerController.GetInitialData();
        int currentItemId = initData.currentItemId;
        itemsList = initData.itemsList;
        // Item i sits (i - currentItemId) spacings from the centre, e.g. with currentItemId 2 and
        // itemSpace 3, item 0 is at x - 6 and item 4 at x + 6.
        for (int i = 0; i < itemsList.Count; i++)
        {
            int itemId = i - currentItemId;

            GameObject itemObject = itemsList[i];
            itemObject.transform.parent = transform;
            itemObject.transform.localScale = originalScale;
            itemObject.transform.localPosition = centerPoint + new Vector3(itemId * itemSpace, 0, 0);
        }

        // Only the starting item gets the full scale and forward offset that MoveAndScale gives an
        // item exactly at the centre; the others start at originalScale.
        currentItem = itemsList[currentItemId];
        currentItem.transform.localScale = maxScale*originalScale;
        currentItem.transform.localPosition += moveForwardAmount*Vector3.forward;
        lastCurrentItem = null;
    }

    void Update()
    {
        //get te swipe start pos and record the time
        if (Input.GetMouseButtonDown(0))
        {
            startPos = Input.mousePosition;
            startTime = Time.time;
            hasMoved = false;
        }
        //get the swipe end pos, calculate swipe speed and move the items
        else if(Input.GetMouseButton(0))
        {
            endPos = Input.mousePosition;
            endTime = Time.time;
            
            var swipeDeltaX = Mathf.Abs(startPos.x - endPos.x);
            var swipeDeltaY = Mathf.Abs(startPos.y - endPos.y);
            
            // A stroke counts only if it moved at least swipeThresholdX across while staying
            // within swipeThresholdY vertically. Otherwise the start is kept, so small moves add
            // up over frames.
            if (swipeDeltaX >= swipeThresholdX&&swipeDeltaY<=swipeThresholdY)
            {
                hasMoved = true;
                // Speed is pixels per second since the last applied step, e.g. 20 px in 0.05 s
                // gives 400. With a factor of 0.25 at 60 fps, that moves the items 400/10*0.25/60,
                // about 0.17 units, in the direction of the drag.
                float swipeSpeed = swipeDeltaX / (endTime - startTime);
                var moveDirection = (startPos.x - endPos.x)<0?Vector3.right:Vector3.left;

                Vector3 moveVector = moveDirection * (swipeSpeed / 10) * scrollSpeedFactor * Time.deltaTime;
            
                //apply the new scroller pos

                foreach (var itemObject in itemsList)
                {
                    MoveAndScale(itemObject.transform,moveVector);
                }
                
                //update swipe start pos and start time
                startPos = endPos;
                startTime = endTime;
            }
        }

        if (Input.GetMouseButtonUp(0)&&hasMoved)
        {
            lastCurrentItem = currentItem;
            var closestItem = FindItemNearestToCenter();
            currentItem = closestItem.gameObject;
            float snapDistance = (centerPoint.x - currentItem.transform.localPosition.x);
            StartCoroutine(Snap(snapDistance));
            // The controller is notified only when the snapped item differs from the one centred
            // before the drag.
            if (currentItem != lastCurrentItem)
            {
                snapScrollerController.OnChangeCurrentItem(currentItem,closestItem.id);
            }
        }
    }

    void MoveAndScale(Transform tf, Vector3 moveVector)
    {
        tf.localPosition += moveVector;
        
        var dist = Mathf.Abs(tf.localPosition.x - centerPoint.x);
        // Example with itemSpace 3, minScale 1 and maxScale 1.5: an item 0.75 from the centre has
        // dx 0.5, scale 1.25 and a z offset of half of moveForwardAmount.
        if (dist < itemSpace/2)
        {
            float dx = 1 - dist / (itemSpace / 2);
            float scale = Mathf.Lerp(minScale, maxScale, dx);
            tf.localScale = scale * originalScale;
            float zPos = Mathf.Lerp(0, moveForwardAmount, dx);
            var pos = tf.localPosition;
            pos.z = centerPoint.z + zPos;
            tf.localPosition = pos;
        }
        else
        {
            tf.localScale = minScale * originalScale;
            var pos = tf.localPosition;
            pos.z = centerPoint.z;
            tf.localPosition = pos;
        }
    }
    
    //find the closest card to the center
    struct Item
    {
        public GameObject gameObject;
        public int id;
    }
    
    /// <summary>
    /// Returns the item whose x is closest to the centre. The -1 start lets the first item always
    /// be taken, ties keep the lower index, and an empty list gives a null object with id -1.
    /// </summary>
    Item FindItemNearestToCenter()
    {
        float minDist = -1;
        GameObject closestCard = null;
        int id = -1;

        for (int i = 0; i < itemsList.Count; i++)
        {
            var itemObject = itemsList[i];
            float dist = Mathf.Abs(itemObject.transform.localPosition.x - centerPoint.x);
            if (dist < minDist || minDist < 0){
                minDist = dist;
                closestCard = itemObject;
                id = i;
            }
        }

        return new Item(){gameObject = closestCard, id = id};
    }
    
    // smooth moving, also corrects if it stops in between
    IEnumerator Snap(float snapDistance)
    {
        // Speed is chosen so the move takes about snapTime, e.g. -1.2 units over 0.3 s is 4
        // units/s to the left. A zero distance skips the loop.
        float snapDistanceAbs = Mathf.Abs(snapDistance);
        float snapSpeed = snapDistanceAbs / snapTime;
        float sign = snapDistance / snapDistanceAbs;
        float movedDistance = 0;
        
        //move until reaching the desire snapDistance
        while (Mathf.Abs(movedDistance)<snapDistanceAbs)
        {
            float moveAmount = sign* snapSpeed * Time.deltaTime;
            
            // need to cap the move amount so the cards will snap smoothly
            var remainedDistance = Mathf.Abs(snapDistanceAbs-Mathf.Abs(movedDistance));
            // Clamping the last step to what remains lands the items exactly on the target instead
            // of past it.
            moveAmount = Mathf.Clamp(moveAmount, -remainedDistance, remainedDistance);
            
            Vector3 moveVector = new Vector3(moveAmount, 0, 0);

            foreach (var itemObject in itemsList) 
                MoveAndScale(itemObject.transform, moveVector);

            movedDistance += moveAmount;
            yield return null;
        }
        
    }
}
