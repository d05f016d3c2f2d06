// A plain stand-in for the Unity engine, holding only what the scripts in src/ call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var copy = (GameObject)original.MemberwiseClone();
        copy.components = copy.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        foreach (var c in copy.components)
        {
            c.gameObject = copy;
            if (c is ParticleSystem particles) particles.start = Time.time;
        }
        copy.transform.position = position;
        Application.scene.Add(copy);
        return copy;
    }

    /// <summary>
    /// Removes the object from the scene at once and accepts only a GameObject, unlike Unity, where
    /// Destroy waits until after the current Update loop and can also remove a component.
    /// </summary>
    public static void Destroy(Object obj) => Application.scene.Remove((GameObject)obj);
}

public class GameObject : Object
{
    public string tag;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
    }

    public Transform transform => GetComponent<Transform>();
    public bool CompareTag(string tag) => this.tag == tag;
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class Transform : Component
{
    public Vector3 position;
}

public class MonoBehaviour : Component
{
    internal bool started;
    public AudioSource audio => gameObject.GetComponent<AudioSource>();
    public Animation animation => gameObject.GetComponent<Animation>();
    public Collider collider => gameObject.GetComponent<Collider>();
    public ParticleSystem particleSystem => gameObject.GetComponent<ParticleSystem>();
    public static void print(object message) => Debug.Log(message);
}

public class AudioClip : Object { }
public class GUISkin : Object { }
public class Collider : Component { }
public class GUIText : Component { public string text; }
public class Collision { public GameObject gameObject; }

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Debug.Log("sound " + clip.name);
}

public class Animation : Component
{
    string playing;
    public void Stop() => playing = null;
    public bool IsPlaying(string name) => playing == name;
    public void CrossFade(string name) => playing = name;
}

public class ParticleSystem : Component
{
    internal float start;
    public bool IsAlive() => Time.time < start + 1;
}

public record struct Vector3(float x, float y, float z);
public struct Quaternion { public static Quaternion identity; }
public record struct Rect(float x, float y, float width, float height);

public static class Time
{
    public static float time, timeScale = 1;
    /// <summary>
    /// A fixed 0.02 seconds per frame scaled by timeScale, unlike Unity's deltaTime, which is the
    /// measured frame time.
    /// </summary>
    public static float deltaTime => 0.02f * timeScale;
}

public static class Input
{
    // y counts from the top, as GUI rects do.
    public static Vector3 mousePosition;
    public static bool click;
}

public static class Screen
{
    public static int width = 1200, height = 800;
}

public static class Random
{
    static System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
}

public static class GUI
{
    public static GUISkin skin;
    public static List<string> labels = new();

    public static bool Button(Rect rect, string text)
    {
        labels.Add(text);
        var m = Input.mousePosition;
        return Input.click && m.x >= rect.x && m.x < rect.x + rect.width && m.y >= rect.y && m.y < rect.y + rect.height;
    }
}

public static class Application
{
    public static List<GameObject> scene = new();
    public static string levelToLoad;

    public static void LoadLevel(string name)
    {
        Debug.Log("level " + name);
        levelToLoad = name;
    }

    // One frame of the live scene, in Unity's order, walking a copy since scripts spawn and destroy.
    public static void Frame()
    {
        GUI.labels.Clear();
        var live = scene.ToList();
        var scripts = live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (var script in scripts.Where(s => !s.started))
        {
            script.started = true;
            Call(script, "Start");
        }
        var colliders = live.Where(o => o.GetComponent<Collider>() != null).ToList();
        var contacts = (from a in colliders from b in colliders
                        let p = a.transform.position let q = b.transform.position
                        where a != b && System.Math.Abs(p.x - q.x) <= 1 && System.Math.Abs(p.y - q.y) <= 1
                        select (a, b)).ToList();
        // Calls OnCollisionEnter on every frame in which two colliders lie within one unit on x
        // and y, unlike Unity, which calls it once when contact begins.
        foreach (var (a, b) in contacts)
            foreach (var script in a.components.OfType<MonoBehaviour>())
                Call(script, "OnCollisionEnter", new Collision { gameObject = b });
        foreach (var method in new[] { "Update", "LateUpdate", "OnGUI" })
            foreach (var script in scripts)
                Call(script, method);
        Time.time += Time.deltaTime;
    }

    /// <summary>
    /// Looks up only non-public methods, so a public Update is skipped, unlike Unity, which calls
    /// message methods at any access level.
    /// </summary>
    static void Call(MonoBehaviour script, string method, params object[] args) =>
        script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(script, args);
}
