/*
 * Static helpers for destroying Unity objects, testing transform ancestry and gathering components
 * from the active scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FENRADEX.DevTool
{
    public static class ObjectHelper
    {
        public static void SafeDestroy<T>(T targetObject)
            where T : UnityEngine.Object
        {
            if (targetObject == null)
                return;
            if (Application.isPlaying)
                UnityEngine.Object.Destroy(targetObject);
            else
                UnityEngine.Object.DestroyImmediate(targetObject);
        }

        /// <summary>
        /// Extension form lets any Unity object call SafeDestroy; the receiver is ignored and only
        /// targetObject is passed on.
        /// </summary>
        public static void SafeDestroy<T>(this UnityEngine.Object currentObject, T targetObject) 
            where T : UnityEngine.Object
        {
            ObjectHelper.SafeDestroy<T>(targetObject);
        }

        /// <summary>
        /// Climbs the parent chain one level per recursive call. It returns true on reaching
        /// parentTransform and false after passing the root, so a null testTransform gives false.
        /// </summary>
        public static bool IsChildOrSelf(Transform parentTransform, Transform testTransform)
        {
            if (testTransform == null)
                return false;
            if (parentTransform == testTransform)
                return true;
            return ObjectHelper.IsChildOrSelf(parentTransform, testTransform.parent);
        }

        /// <summary>
        /// Gathers components only under the active scene's root objects, so objects in other
        /// loaded scenes are left out.
        /// </summary>
        public static T[] GetAllObjectsInCurrentActiveScene<T>(bool includeInactive)
        {
            GameObject[] rootGameObjects = SceneManager.GetActiveScene().GetRootGameObjects();
            List<T> list = new List<T>();
            foreach (GameObject gameObject in rootGameObjects)
                list.AddRange(gameObject.GetComponentsInChildren<T>(includeInactive));
            return list.ToArray();
        }
    }
}
