// A stand-in for the Unity engine: only what the game's scripts and example/Play.cs call. Scene takes the place of Unity's own loop.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Unity's Vector3 also has a z component.
/// </summary>
public record struct Vector3(float x, float y)
{
    public static Vector3 left => new(-1, 0);
    public static Vector3 right => new(1, 0);
    public static Vector3 up => new(0, 1);
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y);
}
public record struct Vector2(float x, float y) { public static implicit operator Vector3(Vector2 v) => new(v.x, v.y); }
public enum KeyCode { A, D, S, W, R, Space, LeftControl }
public static class Input
{
    internal static HashSet<KeyCode> now = [], before = [];
    public static bool GetKey(KeyCode key) => now.Contains(key);
    public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);
    public static bool GetKeyUp(KeyCode key) => !now.Contains(key) && before.Contains(key);
    /// <summary>
    /// The axis name is ignored and the value jumps straight to -1, 0 or 1 from A and D, whereas
    /// Unity smooths its Horizontal axis.
    /// </summary>
    public static float GetAxis(string axis) => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
}
/// <summary>
/// Every frame lasts exactly 0.02 seconds here, while Unity's deltaTime follows the real frame
/// time.
/// </summary>
public static class Time { public const float deltaTime = 0.02f; public static float time { get; internal set; } }
// 2D bodies do not use it, as in Unity.
public static class Physics { public static Vector3 gravity = new(0, -9.81f); }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }
public class SerializeField : Attribute { }
// A blank placeholder for the art.
public record Sprite(string name);
public record Collision2D(GameObject gameObject);
public record WaitForSeconds(float seconds);

public class GameObject
{
    public string name, tag;
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = [];
    public GameObject(string name, string tag = null) { this.name = name; this.tag = tag; transform = new() { gameObject = this }; }
    public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string tag) => this.tag == tag;
    public static GameObject Find(string name) => Scene.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
    internal GameObject Copy()
    {
        var g = new GameObject(name, tag) { activeSelf = activeSelf };
        g.transform.position = transform.position;
        g.components.AddRange(components.Select(c => c.Copy(g)));
        g.transform.children.AddRange(transform.children.Select(t => t.gameObject.Copy().transform));
        return g;
    }
}
public class Component
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal Component Copy(GameObject g) { var c = (Component)MemberwiseClone(); c.gameObject = g; return c; }
}
public class Transform : Component
{
    public Vector3 position;
    public List<Transform> children = [];
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public void Translate(Vector3 translation) => position += translation;
}
public class SpriteRenderer : Component { public Sprite sprite; }
public class BoxCollider2D : Component { public bool enabled = true; }
public class Rigidbody2D : Component
{
    public Vector3 velocity;
    public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
}
public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Scene.Step(this, routine);
    public void InvokeRepeating(string method, float time, float repeatRate) => StartCoroutine(Repeat(method, time, repeatRate));
    IEnumerator Repeat(string method, float time, float repeatRate)
    {
        yield return new WaitForSeconds(time);
        while (true) { Call(method); yield return new WaitForSeconds(repeatRate); }
    }
    // Unity finds Awake, Start, Update and OnCollisionEnter2D by name, private ones too.
    internal void Call(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    /// <summary>
    /// Start runs at once inside Instantiate, whereas Unity runs Awake at once and defers Start
    /// until just before the copy's first Update.
    /// </summary>
    public static GameObject Instantiate(GameObject original) { var g = original.Copy(); Scene.Load(g); return g; }
    public static void Destroy(GameObject obj) => Scene.destroyed.Add(obj);
}

public static class Scene
{
    public static List<GameObject> objects = [];
    internal static List<GameObject> destroyed = [];
    static HashSet<(GameObject, GameObject)> touching = [];
    static List<(MonoBehaviour owner, IEnumerator routine, float due)> coroutines = [];
    static IEnumerable<GameObject> Tree(GameObject g) => g.transform.children.SelectMany(t => Tree(t.gameObject)).Prepend(g);
    static IEnumerable<MonoBehaviour> Scripts(IEnumerable<GameObject> all) => all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    public static void Load(params GameObject[] roots)
    {
        var all = roots.SelectMany(Tree).ToList();
        objects.AddRange(all);
        foreach (var s in Scripts(all)) s.Call("Awake");
        foreach (var s in Scripts(all)) s.Call("Start");
    }
    internal static void Step(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext()) coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
    }
    public static void Frame(params KeyCode[] keys)
    {
        (Input.before, Input.now) = (Input.now, [.. keys]);
        var active = objects.Where(o => o.activeSelf).ToList();
        foreach (var body in active.Where(o => o.GetComponent<Rigidbody2D>() != null))
        {
            var rb = body.GetComponent<Rigidbody2D>();
            rb.velocity.y -= 9.81f * Time.deltaTime;
            body.transform.position += rb.velocity * Time.deltaTime;
            // Every collider is a box of one unit.
            foreach (var o in active.Where(o => o != body && o.components.OfType<BoxCollider2D>().Any(c => c.enabled)))
            {
                var (p, q) = (body.transform.position, o.transform.position);
                if (Math.Abs(p.x - q.x) > 1 || Math.Abs(p.y - q.y) > 1) { touching.Remove((body, o)); continue; }
                if (rb.velocity.y <= 0 && q.y < p.y) (body.transform.position.y, rb.velocity.y) = (q.y + 1, 0);
                // Only the moving body's scripts get OnCollisionEnter2D, whereas Unity also calls
                // it on the other object.
                if (touching.Add((body, o))) foreach (var s in Scripts([body])) s.Call("OnCollisionEnter2D", new Collision2D(o));
            }
        }
        foreach (var s in Scripts(objects.Where(o => o.activeSelf))) s.Call("Update");
        var running = coroutines;
        coroutines = [];
        foreach (var c in running.Where(c => objects.Contains(c.owner.gameObject)))
            if (c.due > Time.time) coroutines.Add(c);
            else Step(c.owner, c.routine);
        foreach (var g in destroyed.SelectMany(Tree).ToList())
        {
            objects.Remove(g);
            foreach (var o in objects) o.transform.children.Remove(g.transform);
        }
        destroyed.Clear();
        Time.time += Time.deltaTime;
    }
}
