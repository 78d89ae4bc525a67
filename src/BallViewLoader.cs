/*
 * Shows the selected ball: on every enable it looks up the sprite for the saved ball id and hands
 * it to the fixed-size sprite changer.
 */
using UnityEngine;

public class BallViewLoader : MonoBehaviour {

    [SerializeField]
    private FixedSizeSpriteChanger fixedSizeSpriteChanger;

    public void OnEnable() {

        LoadCurrentBall();

    }

    public void LoadCurrentBall() {

        int id = Entry.Instance.ballsManager.Data.CurrentBallId;
        Sprite sprite = Entry.Instance.ballsInfo.GetSprite(id);
        fixedSizeSpriteChanger.ChangeSprite(sprite);

    }

}
