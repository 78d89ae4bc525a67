/*
 * Declares an empty MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;

namespace FENRADEX.DevTool.SceneViewUtility
{
    public class PositionMark : MonoBehaviour
    {
    }
}
