// Helpers for building the scene in code: objects, UI objects, buttons, listeners and serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FENRADEX.Core.Architecture;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scene
{
    // Field values for a serialized struct or class, by field name.
    public sealed class Fields : Dictionary<string, object> { }

    /// <summary>
    /// Builds a Fields from alternating name/value arguments: F("a", 1, "b", 2) gives a → 1 and b →
    /// 2. A name given twice keeps its last value, and each step reads index i + 1, so the
    /// arguments must come in pairs.
    /// </summary>
    public static Fields F(params object[] namesAndValues)
    {
        var fields = new Fields();
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            fields[(string)namesAndValues[i]] = namesAndValues[i + 1];
        }
        return fields;
    }

    // Sets a serialized field, private ones too, as the inspector would.
    public static void Set(object target, string field, object value)
    {
        // Searches the target's own class first, then each base class in turn, so a private field
        // declared on a base class is found too; a field of the same name in a more derived class
        // wins.
        FieldInfo info = FindField(target.GetType(), f => f.Name == field);
        if (info == null)
        {
            throw new MissingFieldException(target.GetType().Name, field);
        }
        // The value passes through Convert first, so a float field accepts an int, an enum field
        // accepts a member name, and a Fields value becomes a new nested instance.
        info.SetValue(target, Convert(value, info.FieldType));
    }

    // Sets the one field of the given type (for a field whose name is better left unwritten).
    public static void SetByType(object target, Type type, object value)
    {
        // Takes the first field whose declared type equals type exactly, searching from the most
        // derived class outward; the value is stored as given, with no conversion.
        FindField(target.GetType(), f => f.FieldType == type).SetValue(target, value);
    }

    private static FieldInfo FindField(Type type, Func<FieldInfo, bool> match)
    {
        for (; type != null; type = type.BaseType)
        {
            FieldInfo found = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(match);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    private static object Convert(object value, Type type)
    {
        // Null and values already of the field's type pass through unchanged, so a ready-made list
        // or component is stored as is rather than rebuilt.
        if (value == null || type.IsInstanceOfType(value))
        {
            return value;
        }
        if (type.IsEnum)
        {
            // A string is parsed as the enum member's name; anything else is taken as its
            // underlying number.
            return value is string name ? Enum.Parse(type, name) : Enum.ToObject(type, value);
        }
        if (value is Fields fields)
        {
            // Creates the nested object even when its parameterless constructor is non-public,
            // then fills it through Set, so Fields nested inside it are converted the same way,
            // recursively.
            object instance = Activator.CreateInstance(type, true);
            foreach (var pair in fields)
            {
                Set(instance, pair.Key, pair.Value);
            }
            return instance;
        }
        // Only a List<T> field reaches this branch; each item is converted to T on its own, which
        // is how a sequence of Fields values becomes a list of built objects.
        if (value is IEnumerable items && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            var list = (IList)Activator.CreateInstance(type);
            foreach (object item in items)
            {
                list.Add(Convert(item, type.GetGenericArguments()[0]));
            }
            return list;
        }
        // Everything else goes through ChangeType; for example the int 5 for a float field becomes
        // 5f.
        return System.Convert.ChangeType(value, type);
    }

    // A method of a scene object as a listener, like a method picked in the inspector.
    public static UnityAction Call(object target, string method)
    {
        // Binds the named instance method of target by its name; the method must take no arguments
        // and return nothing to match UnityAction.
        return (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method);
    }

    public static UnityEvent Event(params UnityAction[] listeners)
    {
        var unityEvent = new UnityEvent();
        foreach (UnityAction listener in listeners)
        {
            unityEvent.AddListener(listener);
        }
        return unityEvent;
    }

    public static OrderedEventDispatcher Dispatcher(params UnityAction[] listeners)
    {
        var dispatcher = new OrderedEventDispatcher();
        // Each listener gets its own UnityEvent, and the resulting List<UnityEvent> is written
        // into the dispatcher's listeners field.
        Set(dispatcher, "listeners", listeners.Select(listener => Event(listener)).ToList());
        return dispatcher;
    }

    /// <summary>
    /// Each helper returns a closure over its target, so the target's state changes only when the
    /// listener runs, not when it is built.
    /// </summary>
    public static UnityAction Show(UIAnimatedActivation screen) { return () => screen.SetGameObjectActive(true); }
    public static UnityAction Hide(UIAnimatedActivation screen) { return () => screen.SetGameObjectActive(false); }
    public static UnityAction On(GameObject target) { return () => target.SetActive(true); }
    public static UnityAction Off(GameObject target) { return () => target.SetActive(false); }

    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var gameObject = new GameObject(name);
        if (parent != null)
        {
            // With worldPositionStays false the new object keeps its local position, rotation and
            // scale, so it sits at the parent's origin.
            gameObject.transform.SetParent(parent.transform, false);
        }
        // An object created inactive stays hidden until something calls SetActive(true) on it, as
        // the On and Show listeners do.
        gameObject.SetActive(active);
        return gameObject;
    }

    public static GameObject Obj(string name, GameObject parent, Vector3 localPosition, bool active = true)
    {
        GameObject gameObject = Obj(name, parent, active);
        // Set after parenting, so the position is relative to the parent.
        gameObject.transform.localPosition = localPosition;
        return gameObject;
    }

    public static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        GameObject gameObject = Obj(name, parent, active);
        // Adding a RectTransform replaces the plain Transform and makes the object a UI element;
        // Obj has already done the parenting.
        gameObject.AddComponent<RectTransform>();
        return gameObject;
    }

    // A screen that fades in and out.
    public static UIAnimatedActivation Page(string name, GameObject parent, bool active = false)
    {
        GameObject screen = Ui(name, parent, active);
        screen.AddComponent<CanvasGroup>();
        // Returns the UIAnimatedActivation rather than the object, since screens are shown and
        // hidden through its SetGameObjectActive.
        return screen.AddComponent<UIAnimatedActivation>();
    }

    public static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Ui(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Image Picture(string name, GameObject parent, Sprite sprite = null, bool active = true)
    {
        var image = Ui(name, parent, active).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    public static Button Btn(string name, GameObject parent, params UnityAction[] onClick)
    {
        GameObject gameObject = Ui(name, parent);
        // The Image gives the button a graphic on its own object; the click listeners are added in
        // argument order.
        gameObject.AddComponent<Image>();
        var button = gameObject.AddComponent<Button>();
        foreach (UnityAction listener in onClick)
        {
            button.onClick.AddListener(listener);
        }
        return button;
    }

    public static AudioSource Audio(GameObject gameObject, string clip, bool playOnAwake = false)
    {
        var source = gameObject.AddComponent<AudioSource>();
        source.clip = Clip(clip);
        source.playOnAwake = playOnAwake;
        return source;
    }

    public static AudioClip Clip(string name)
    {
        return AudioClip.Create(name);
    }

    public static Sprite Art(string name)
    {
        return Sprite.Create(name, Vector2.one);
    }
}
