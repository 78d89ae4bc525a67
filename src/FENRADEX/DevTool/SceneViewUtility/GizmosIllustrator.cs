/*
 * Base for components that draw scene-view gizmos about a target transform, which is the serialized
 * target when set and this component's own transform otherwise.
 */
using UnityEngine;

namespace FENRADEX.DevTool.SceneViewUtility
{
    public abstract class GizmosIllustrator : MonoBehaviour
    {
        [SerializeField] private Transform targetTransform;

        public Transform TargetTransform
        {
            get { return targetTransform != null ? targetTransform : transform; }
        }

        private void OnDrawGizmos()
        {
            DrawGizmos();
        }

        protected abstract void DrawGizmos();
    }
}
