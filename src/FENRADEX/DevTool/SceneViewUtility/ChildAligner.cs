/*
 * Declares an empty MonoBehaviour component with no fields or methods.
 */
using UnityEngine;

namespace FENRADEX.DevTool.SceneViewUtility
{
    public class ChildAligner : MonoBehaviour
    {
    }
}
