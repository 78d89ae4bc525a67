/*
 * Draws a wire rectangle gizmo through the base class's DrawGizmos hook, placed at the target's
 * position plus a serialized offset.
 */
using UnityEngine;

namespace FENRADEX.DevTool.SceneViewUtility
{
    public class RectangleGizmosIllustrator : GizmosIllustrator
    {
        [SerializeField] Vector2 offset = Vector2.zero;
        [SerializeField] Vector2 size = Vector2.one;

        protected override void DrawGizmos()
        {
            // Turning the Vector2 values into Vector3 sets z to 0, so the box is a flat rectangle in
            // the XY plane.
            Gizmos.DrawWireCube(TargetTransform.position + (Vector3)offset, size);
        }
    }
}
