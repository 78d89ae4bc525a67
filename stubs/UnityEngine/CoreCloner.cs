// Stand-in for the Unity engine's Instantiate: clones a hierarchy, copies serialized fields and re-points references (listeners included) at the clone's own parts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        private static readonly Type[] baseTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        internal static Object Instantiate(Object original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                copy.name = so.name + "(Clone)";
                CopyFields(so, copy, map);
                return copy;
            }
            var root = original is Component c ? c.gameObject : (GameObject)original;
            bool loading = Host.Loading;
            Host.Loading = true;
            var clone = CloneObject(root, map);
            clone.name = root.name + "(Clone)";
            foreach (var pair in map.ToList()) if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            if (parent != null) clone.transform.SetParent(parent, false);
            Host.Loading = loading;
            if (!loading && clone.activeInHierarchy) Host.ActivateHierarchy(clone);
            return map[original];
        }

        private static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag };
            map[source] = clone;
            foreach (var component in source.components.Where(c => !c.destroyed))
            {
                var copy = component is Transform && component.GetType() == typeof(Transform)
                    ? clone.transform
                    : (Component)Activator.CreateInstance(component.GetType(), true);
                if (copy != clone.transform) clone.Attach(copy);
                map[component] = copy;
                if (component is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                if (component is Transform t)
                {
                    var ct = (Transform)copy;
                    ct.localPosition = t.localPosition; ct.localRotation = t.localRotation; ct.localScale = t.localScale;
                }
            }
            foreach (var child in source.transform.children.ToList())
            {
                CloneObject(child.gameObject, map).transform.SetParent(clone.transform, false);
            }
            if (!source.activeSelf) clone.SetActive(false);
            return clone;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (var t = from.GetType(); t != null && !baseTypes.Contains(t) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (engineType || IsSerialized(f)) f.SetValue(to, CloneValue(f.GetValue(from), map, engineType));
                }
            }
        }

        private static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) return false;
            return IsSerializableType(f.FieldType);
        }

        private static bool IsSerializableType(Type type)
        {
            if (type.IsArray) return IsSerializableType(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(type.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract && !typeof(Object).IsAssignableFrom(type)) return false;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || type.Assembly == typeof(Object).Assembly || !type.IsGenericType && type.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map, bool engineType)
        {
            switch (value)
            {
                // A null field stays null in the clone here, whereas Unity's serializer fills a
                // null field of a serializable custom class with a new default instance.
                case null:
                case string _:
                    return value;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Delegate d:
                    return Delegate.Combine(d.GetInvocationList().Select(part =>
                        part.Target is Object target && map.TryGetValue(target, out var newTarget)
                            ? Delegate.CreateDelegate(part.GetType(), newTarget, part.Method) : part).ToArray());
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(CloneValue(array.GetValue(i), map, engineType), i);
                    return newArray;
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum) return value;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(CloneValue(item, map, engineType));
                return list;
            }
            if (value is IDictionary && type.IsGenericType) return Activator.CreateInstance(type, value);
            if (!type.IsValueType && type.Assembly != typeof(Object).Assembly && !type.IsDefined(typeof(SerializableAttribute), false)) return value;
            var copy = type.IsValueType ? value : (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type));
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
