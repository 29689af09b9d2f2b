// A plain stand-in for the Unity engine, not Unity: only what src/ and the start call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static System.Reflection.BindingFlags;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class SerializeField : System.Attribute
{
}

public enum ForceMode2D
{
    Impulse
}

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
}

public struct Vector3(float x, float y, float z = 0)
{
    public float x = x, y = y, z = z;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
}

public struct Quaternion
{
    public static Quaternion identity;
}

public static class Time
{
    public static float timeScale = 1, deltaTime;
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Input
{
    public static HashSet<string> held = new();
    public static float GetAxisRaw(string axisName) => GetButton(axisName) ? 1 : GetButton("-" + axisName) ? -1 : 0;
    public static bool GetButton(string buttonName) => held.Contains(buttonName);
}

public class WaitForSeconds(float seconds)
{
    public float seconds = seconds;
}

public class Object
{
    public static List<GameObject> scene = new();
    protected static List<IEnumerator> routines = new();
    static List<Object> doomed = new();
    static HashSet<(Collider2D, Collider2D)> contacts = new();

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = (GameObject)original.MemberwiseClone();
        // The clone is shallow. A field that points at another component, such as the asteroid's
        // sound, still points at the prefab's component, whereas Unity remaps such references to
        // the copy.
        copy.components = original.components.Select(component => (Component)component.MemberwiseClone()).ToList();
        copy.components.ForEach(component => component.gameObject = copy);
        copy.transform.position = position;
        scene.Add(copy);
        return copy;
    }

    /// <summary>
    /// Only GameObjects leave the scene here, so destroying a lone component does nothing, unlike
    /// Unity.
    /// </summary>
    public static void Destroy(Object target) => doomed.Add(target);

    public static T FindObjectOfType<T>() => Components<T>().FirstOrDefault();

    static List<T> Components<T>() => scene.SelectMany(gameObject => gameObject.components).OfType<T>().ToList();

    static bool Overlap(float a, float b, float sizes) => System.Math.Abs(a - b) * 2 < sizes;

    static void Run(string message)
    {
        foreach (var script in Components<MonoBehaviour>().Where(script => script.enabled && script.started != (message == "Start")))
        {
            script.started = true;
            script.Call(message);
        }
    }

    // The frame loop, in the engine's order.
    public static void Frame(float seconds)
    {
        if (SceneManager.pending is int index)
        {
            scene.Clear();
            routines.Clear();
            SceneManager.pending = null;
            SceneManager.builder(index);
        }
        Run("Start");
        var time = Time.deltaTime = seconds * Time.timeScale;
        if (time > 0)
        {
            Run("FixedUpdate");
            foreach (var body in Components<Rigidbody2D>())
                body.transform.position += new Vector3(body.velocity.x * time, body.velocity.y * time);
            var colliders = Components<Collider2D>();
            var touching = (from a in colliders from b in colliders let p = a.transform.position let q = b.transform.position
                where a != b && Overlap(p.x, q.x, a.size.x + b.size.x) && Overlap(p.y, q.y, a.size.y + b.size.y) select (a, b)).ToHashSet();
            // Any two overlapping boxes fire OnTriggerEnter2D, with no rigidbody needed and no
            // exit or stay messages, unlike Unity.
            foreach (var (a, b) in touching.Except(contacts))
                a.gameObject.Send("OnTriggerEnter2D", b);
            contacts = touching;
        }
        Run("Update");
        foreach (var routine in routines.ToList())
            if ((((WaitForSeconds)routine.Current).seconds -= time) <= 0 && !routine.MoveNext())
                routines.Remove(routine);
        scene.RemoveAll(doomed.Contains);
        doomed.Clear();
    }
}

public class GameObject : Object
{
    public string tag;
    /// <summary>
    /// A new object starts inactive here, unlike Unity. SetActive never stops its scripts from
    /// running.
    /// </summary>
    public bool activeSelf;
    public List<Component> components = new();
    public Transform transform => GetComponent<Transform>();
    public GameObject() => AddComponent<Transform>();
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void Send(string message, params object[] arguments) => components.OfType<MonoBehaviour>().ToList().ForEach(script => script.Call(message, arguments));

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
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Transform : Component
{
    public Vector3 position, eulerAngles;
    public void Rotate(Vector3 eulers) => eulerAngles += eulers;
}

public class MonoBehaviour : Component
{
    public bool enabled = true;
    internal bool started;
    internal void Call(string message, params object[] arguments) => GetType().GetMethod(message, Instance | Public | NonPublic)?.Invoke(this, arguments);
    public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add(routine);
    }

    IEnumerator Repeat(string methodName, float time, float repeatRate)
    {
        for (var wait = time; ; wait = repeatRate)
        {
            yield return new WaitForSeconds(wait);
            Call(methodName);
        }
    }
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public bool isKinematic;
    /// <summary>
    /// The mode is ignored; every force adds straight to velocity. Bodies also have no gravity.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
}

public class Collider2D : Component
{
    public Vector2 size = new(1, 1);
}

public class Animator : Component
{
    public Dictionary<string, string[]> events = new();

    public void SetTrigger(string name)
    {
        foreach (var message in events.GetValueOrDefault(name, []))
            gameObject.Send(message);
    }
}

public class AudioSource : Component
{
    public string clip;
    public bool isPlaying;
    public void Stop() => isPlaying = false;

    public void Play()
    {
        isPlaying = true;
        System.Console.WriteLine(clip);
    }
}

public class Material
{
    public Vector2 mainTextureOffset;
}
