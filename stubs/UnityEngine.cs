// Stand-in for the Unity engine: the members that src/ calls, and a frame loop (Player).
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Only the original's components after the first are copied, each shallowly, and none of its
    /// children; Unity clones the whole hierarchy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var copy = new GameObject(original.name);
        foreach (var c in original.components.Skip(1))
            copy.Add((Component)c.MemberwiseClone());
        copy.transform.SetParent(parent);
        return copy;
    }
}

public class GameObject : Object
{
    internal List<Component> components = new();
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = Add(new Transform());
    }

    internal T Add<T>(T c) where T : Component
    {
        c.gameObject = this;
        components.Add(c);
        Player.live.Add(c);
        return c;
    }

    public T AddComponent<T>() where T : Component, new() => Add(new T());

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInParent<T>() where T : Component =>
        GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
}

public class Transform : Component
{
    public Transform parent;
    List<Transform> children = new();

    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    public Transform Find(string path) =>
        path.Split('/').Aggregate(this, (t, name) => t?.children.Find(c => c.gameObject.name == name));

    public void SetParent(Transform p)
    {
        parent?.children.Remove(this);
        parent = p;
        p?.children.Add(this);
    }
}

public class MonoBehaviour : Component
{
    /// <summary>
    /// Nothing is returned here, while Unity returns a Coroutine.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) => Player.Resume(routine);
}

public class WaitForSeconds(float seconds) { public float seconds = seconds; }

// Keys "field seconds": that field of the scripts is true from then on.
public class RuntimeAnimatorController : Object { public string[] keys; }

public class Animator : Component
{
    RuntimeAnimatorController controller;
    float clock;

    public RuntimeAnimatorController runtimeAnimatorController
    {
        get => controller;
        set { controller = value; clock = 0; }
    }

    internal void Play(float seconds)
    {
        clock += seconds;
        foreach (var key in controller?.keys.Select(k => k.Split(' ')) ?? [])
            foreach (var c in gameObject.components.OfType<MonoBehaviour>())
                if (clock >= float.Parse(key[1]))
                    c.GetType().GetField(key[0])?.SetValue(c, true);
    }
}

// A loaded prefab is not live.
public static class Resources
{
    /// <summary>
    /// A missing file throws here, whereas Unity's Resources.Load returns null.
    /// </summary>
    public static T Load<T>(string path) where T : Object
    {
        var file = AppContext.BaseDirectory + "Resources/" + path;
        if (typeof(T) != typeof(GameObject))
            return new RuntimeAnimatorController { keys = File.ReadAllLines(file + ".controller") } as T;
        var go = new GameObject(path);
        foreach (var type in File.ReadAllLines(file + ".prefab"))
            go.components.Add((Component)Activator.CreateInstance(Type.GetType(type)));
        return go as T;
    }
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }

public static class Player
{
    static float time;
    internal static List<Component> live = new();
    static HashSet<Component> started = new();
    static List<(float at, IEnumerator routine)> waiting = new();

    public static void Frame(float seconds)
    {
        time += seconds;
        foreach (var b in live.OfType<MonoBehaviour>().ToList())
        {
            if (started.Add(b))
                Call(b, "Start");
            Call(b, "Update");
        }
        var due = waiting.FindAll(w => w.at <= time);
        waiting.RemoveAll(due.Contains);
        due.ForEach(w => Resume(w.routine));
        foreach (var a in live.OfType<Animator>())
            a.Play(seconds);
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext())
            waiting.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
    }

    /// <summary>
    /// Only non-public Start and Update methods are found here, while Unity calls them whatever
    /// their access.
    /// </summary>
    static void Call(Component b, string method) =>
        b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(b, null);
}
