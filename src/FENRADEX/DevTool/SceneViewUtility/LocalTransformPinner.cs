/*
 * Empty component; DisallowMultipleComponent allows only one of it on each GameObject.
 */
using UnityEngine;

namespace FENRADEX.DevTool.SceneViewUtility
{
    [DisallowMultipleComponent()]
    public class LocalTransformPinner : MonoBehaviour
    {
    }
}
