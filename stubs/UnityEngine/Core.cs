// Stand-in for Unity's UnityEngine core (there is no engine on these machines): objects and Unity's null,
// game objects, components, behaviours and their messages, transforms and scriptable objects. Written from
// the callers in src/ and Unity's documented behaviour; StandInLoop drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    string objectName = "";

    public virtual string name { get => objectName; set => objectName = value; }

    public override string ToString() => string.Format("{0} ({1})", name, GetType().FullName);

    public override bool Equals(object other) => base.Equals(other);

    public override int GetHashCode() => base.GetHashCode();

    // Unity's null: a destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b)
    {
        bool aNull = (object)a == null || a.destroyed;
        bool bNull = (object)b == null || b.destroyed;
        return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);

    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
        return Copy(original, parent, null, Quaternion.identity);
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        return Copy(original, null, position, rotation);
    }

    static T Copy<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
    {
        // Instantiate of a ScriptableObject throws here, since it is neither a GameObject nor a
        // Component, unlike Unity, which clones it.
        GameObject source = original as GameObject ?? (original as Component).gameObject;
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        GameObject copy = CopyHierarchy(source, map);
        copy.name = source.name + "(Clone)";
        foreach (var pair in map.ToArray())
        {
            if (pair.Key is Component component)
            {
                Serialization.CopyFields(component, pair.Value, map);
            }
        }
        copy.transform.SetParent(parent, false);
        if (position != null)
        {
            copy.transform.position = position.Value;
            copy.transform.rotation = rotation;
        }
        copy.SetActive(source.activeSelf);
        return (T)map[original];
    }

    static GameObject CopyHierarchy(GameObject source, Dictionary<object, object> map)
    {
        var copy = new GameObject(source.name) { active = false, tag = source.tag };
        map[source] = copy;
        map[source.transform] = copy.transform;
        foreach (var component in source.components.Skip(1))
        {
            map[component] = copy.Attach(component.GetType());
        }
        foreach (var child in source.transform.children)
        {
            GameObject childCopy = CopyHierarchy(child.gameObject, map);
            childCopy.transform.SetParent(copy.transform, false);
            childCopy.active = child.gameObject.active;
        }
        return copy;
    }

    public static void Destroy(Object obj)
    {
        if (!StandInLoop.destroys.Contains(obj))
        {
            StandInLoop.destroys.Add(obj);
        }
    }

    public static void DontDestroyOnLoad(Object target)
    {
        GameObject gameObject = target as GameObject ?? (target as Component).gameObject;
        gameObject.Root.sceneData = SceneManagement.SceneManager.dontDestroyOnLoad;
    }
}

public enum SendMessageOptions
{
    RequireReceiver,
    DontRequireReceiver
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool active = true;
    internal SceneManagement.SceneData sceneData;

    public GameObject(string name)
    {
        this.name = name;
        sceneData = SceneManagement.SceneManager.loading ?? SceneManagement.SceneManager.active;
        transform = (Transform)Attach(typeof(Transform));
        StandInLoop.objects.Add(this);
    }

    public Transform transform { get; }

    /// <summary>
    /// Any string is accepted as a tag here; Unity throws when the tag is not defined in the
    /// project.
    /// </summary>
    public string tag { get; set; } = "Untagged";

    public bool activeSelf => active;

    public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    internal GameObject Root => transform.parent == null ? this : transform.parent.gameObject.Root;

    public SceneManagement.Scene scene => new SceneManagement.Scene(Root.sceneData);

    /// <summary>
    /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindWithTag(string tag) => StandInLoop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        active = value;
        if (was != activeInHierarchy)
        {
            Propagate(value);
        }
    }

    internal void Propagate(bool on)
    {
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
        {
            if (activeInHierarchy != on)
            {
                return;
            }
            if (on)
            {
                behaviour.Wake();
            }
            else
            {
                if (behaviour.awoken && behaviour.enabled)
                {
                    behaviour.Call("OnDisable");
                }
                behaviour.StopAllCoroutines();
            }
        }
        foreach (var child in transform.children.ToArray())
        {
            if (child.gameObject.active)
            {
                child.gameObject.Propagate(on);
            }
        }
    }

    internal Component Attach(Type type)
    {
        var component = (Component)Activator.CreateInstance(type, true);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public Component AddComponent(Type type)
    {
        foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
        {
            if (GetComponent(require.type) == null)
            {
                AddComponent(require.type);
            }
        }
        var component = Attach(type);
        Serialization.Fill(component, 0);
        if (activeInHierarchy && component is MonoBehaviour behaviour)
        {
            behaviour.Wake();
        }
        return component;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// This object, always, then its children depth first, the inactive ones only when asked, as Unity does.
    /// </summary>
    internal IEnumerable<Component> Below(bool includeInactive)
    {
        foreach (var component in components.ToArray())
        {
            yield return component;
        }
        foreach (var child in transform.children.ToArray())
        {
            if (includeInactive || child.gameObject.activeInHierarchy)
            {
                foreach (var component in child.gameObject.Below(includeInactive))
                {
                    yield return component;
                }
            }
        }
    }

    public T GetComponentInChildren<T>(bool includeInactive = false) => Below(includeInactive).OfType<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Below(includeInactive).OfType<T>().ToArray();

    public T GetComponentInParent<T>()
    {
        T found = GetComponent<T>();
        return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
    }

    public void SendMessage(string methodName, object value, SendMessageOptions options)
    {
        // The options argument is ignored: with RequireReceiver and no receiving method this stub
        // is silent, while Unity logs an error.
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
        {
            if (activeInHierarchy)
            {
                behaviour.Call(methodName, value);
            }
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

    public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

    public void SendMessage(string methodName, object value, SendMessageOptions options)
    {
        gameObject.SendMessage(methodName, value, options);
    }
}

public class Behaviour : Component
{
    internal bool awoken;
    internal bool started;

    /// <summary>
    /// Changing enabled here calls neither OnEnable nor OnDisable, unlike Unity, which calls them
    /// on an active behaviour.
    /// </summary>
    public bool enabled { get; set; } = true;

    public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
}

public class MonoBehaviour : Behaviour
{
    static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

    internal void Wake()
    {
        if (!awoken)
        {
            awoken = true;
            Call("Awake");
        }
        if (enabled && gameObject.activeInHierarchy)
        {
            Call("OnEnable");
        }
    }

    /// <summary>
    /// Calls a message method by name, private ones too; an IEnumerator result runs as a coroutine and an
    /// exception is logged, as Unity does.
    /// </summary>
    internal void Call(string methodName, object argument = null)
    {
        MethodInfo method = Find(GetType(), methodName, 1) ?? Find(GetType(), methodName, 0);
        try
        {
            if (method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { argument }) is IEnumerator routine)
            {
                StartCoroutine(routine);
            }
        }
        catch (TargetInvocationException exception)
        {
            Debug.LogException(exception.InnerException);
        }
    }

    static MethodInfo Find(Type type, string name, int parameterCount)
    {
        var key = (type, name, parameterCount);
        if (!methods.TryGetValue(key, out MethodInfo found))
        {
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
            }
            methods[key] = found;
        }
        return found;
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        if (!gameObject.activeInHierarchy)
        {
            Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", name));
            return null;
        }
        var coroutine = new Coroutine(this, routine);
        StandInLoop.coroutines.Add(coroutine);
        coroutine.Resume();
        return coroutine;
    }

    public void StopAllCoroutines()
    {
        foreach (var coroutine in StandInLoop.coroutines.Where(c => c.owner == this))
        {
            coroutine.done = true;
        }
    }

    public void Invoke(string methodName, float time)
    {
        StandInLoop.invokes.Add((this, methodName, Time.now + time));
    }

    public void CancelInvoke(string methodName)
    {
        StandInLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }
}

public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;

    public Transform parent { get; private set; }

    public void SetParent(Transform parent, bool worldPositionStays)
    {
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        this.parent?.children.Remove(this);
        this.parent = parent;
        parent?.children.Add(this);
        if (worldPositionStays)
        {
            position = worldPosition;
            rotation = worldRotation;
        }
    }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

    public static ScriptableObject CreateInstance(Type type)
    {
        // Neither Awake nor OnEnable is called on the new instance here, unlike Unity.
        var instance = (ScriptableObject)Activator.CreateInstance(type, true);
        Serialization.Fill(instance, 0);
        return instance;
    }
}

/// <summary>
/// Unity's serialization rules as far as the callers need them: which fields are serialized, that they are
/// never null, and how Instantiate copies them.
/// </summary>
static class Serialization
{
    internal static IEnumerable<FieldInfo> Fields(Type type)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute))
                    && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    yield return field;
                }
            }
        }
    }

    static bool IsSerializableClass(Type type)
    {
        return !typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
            && type.GetConstructor(Type.EmptyTypes) != null;
    }

    internal static void Fill(object target, int depth)
    {
        foreach (var field in Fields(target.GetType()))
        {
            Type type = field.FieldType;
            if (field.GetValue(target) != null || depth > 7)
            {
                continue;
            }
            if (type == typeof(string))
            {
                field.SetValue(target, "");
            }
            else if (type.IsArray)
            {
                field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
            }
            else if (IsSerializableClass(type))
            {
                object value = Activator.CreateInstance(type);
                Fill(value, depth + 1);
                field.SetValue(target, value);
            }
        }
    }

    internal static void CopyFields(object source, object target, Dictionary<object, object> map)
    {
        foreach (var field in Fields(source.GetType()))
        {
            field.SetValue(target, CopyValue(field.GetValue(source), map));
        }
    }

    // References inside the copied hierarchy point at the copies.
    static object CopyValue(object value, Dictionary<object, object> map)
    {
        if (value is Object reference)
        {
            return map.TryGetValue(reference, out object copy) ? copy : reference;
        }
        if (value is IList list && value.GetType().IsGenericType)
        {
            var copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (object item in list)
            {
                copy.Add(CopyValue(item, map));
            }
            return copy;
        }
        if (value != null && IsSerializableClass(value.GetType()))
        {
            object copy = Activator.CreateInstance(value.GetType());
            CopyFields(value, copy, map);
            return copy;
        }
        // Arrays and values of other types, such as dictionaries, are shared between original and
        // copy here; Unity gives the copy its own array and does not copy fields of types it
        // cannot serialize.
        return value;
    }
}
