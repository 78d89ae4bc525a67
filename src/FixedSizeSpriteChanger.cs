/*
 * Swaps the SpriteRenderer's sprite while keeping its rendered size. It rescales the transform so
 * that the new sprite's bounds times the scale equal the old size. An assigned CircleCollider2D
 * has its radius adjusted so its scaled size matches its size before the swap.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class FixedSizeSpriteChanger : MonoBehaviour
{
    [SerializeField]
    [Tooltip("Specify if want to preserve the collider's size")]
    private CircleCollider2D circleCollider2D;

    private SpriteRenderer spriteRender;

    public void ChangeSprite(Sprite sprite)
    {
        if (spriteRender == null)
        {
            spriteRender = GetComponent<SpriteRenderer>();
        }

        // The size is measured from the sprite that is still assigned, so that sprite must not be
        // null.
        var size = GetCurrentSize();
        var spriteBoundsSize = sprite.bounds.size;
        var localScale = transform.localScale;

        var oldMaxScale = Mathf.Max(localScale.x, localScale.y);

        // If the old rendered size is 2 by 2 and the new sprite's bounds are 4 by 1, the scale
        // becomes 0.5 by 2.
        localScale.x = size.x / spriteBoundsSize.x;
        localScale.y = size.y / spriteBoundsSize.y;

        var newMaxScale = Mathf.Max(localScale.x, localScale.y);

        transform.localScale = localScale;

        spriteRender.sprite = sprite;

        if (circleCollider2D != null)
        {
            // A circle collider scales by the larger scale axis. With an old max scale of 1, a
            // radius of 0.5 and a new max of 2, the radius becomes 0.25, which keeps the scaled
            // radius at 0.5.
            circleCollider2D.radius = (oldMaxScale * circleCollider2D.radius) / newMaxScale;
        }
    }

    private Vector2 GetCurrentSize()
    {
        var spriteBounds = spriteRender.sprite.bounds;
        var localScale = transform.localScale;
        return new Vector2(spriteBounds.size.x * localScale.x, spriteBounds.size.y * localScale.y);
    }
}
