// Stand-in for the Unity engine, which can't be had here: what the project calls and a host needs to build
// a scene. Nothing is drawn or played; rotations turn about y alone.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public float magnitude => System.MathF.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
}

public struct Quaternion {
    public float yaw; // radians, 0 facing +z

    public static Quaternion LookRotation(Vector3 forward) => new() { yaw = System.MathF.Atan2(forward.x, forward.z) };

    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
        new() { yaw = a.yaw + System.MathF.IEEERemainder(b.yaw - a.yaw, 2 * System.MathF.PI) * System.Math.Clamp(t, 0, 1) };
}

public class Object {
    // False when null or destroyed, as is a component of a destroyed GameObject.
    public static implicit operator bool(Object o) => o is Component c ? c.gameObject : GameObject.scene.Contains(o as GameObject);

    /// <summary>
    /// Removes the object at once, whereas Unity defers destruction until the end of the current
    /// frame.
    /// </summary>
    public static void Destroy(GameObject o) => GameObject.scene.Remove(o);
}

public class GameObject : Object {
    internal static readonly List<GameObject> scene = new();
    readonly List<Component> components = new();
    public string tag;

    public GameObject() { scene.Add(this); transform = AddComponent<Transform>(); }

    public GameObject gameObject => this;
    public Transform transform { get; }
    public Animation animation => (Animation)GetComponent("Animation");

    public T AddComponent<T>() where T : Component, new() {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

    /// <summary>
    /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => scene.Find(g => g.tag == tag);
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public Rigidbody rigidbody => (Rigidbody)GetComponent("Rigidbody");
    public Component GetComponent(string type) => gameObject.GetComponent(type);
}

public class Transform : Component {
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 forward => new(System.MathF.Sin(rotation.yaw), 0, System.MathF.Cos(rotation.yaw));
}

public class MonoBehaviour : Component { }

public class Collider : Component { }

public class Rigidbody : Component {
    public Vector3 force; // the sum of the pushes

    public void AddForce(Vector3 push) => force += push;
}

public class Animation : Component {
    readonly Dictionary<string, AnimationState> states = new();
    public string playing; // the clip last faded to

    public AnimationState this[string clip] => states.TryGetValue(clip, out var s) ? s : states[clip] = new();

    public void CrossFade(string clip) => playing = clip;
}

public class AnimationState { public float speed; }

public static class Time {
    /// <summary>
    /// Plain fields that the host advances; in Unity both are read-only and set by the engine.
    /// </summary>
    public static float time, deltaTime;
}

public static class Random {
    static readonly System.Random source = new();

    public static int Range(int min, int max) => source.Next(min, max); // max left out
}

public static class Physics {
    /// <summary>
    /// Only each collider's object position is tested against the radius, where Unity tests the
    /// collider's shape against the sphere.
    /// </summary>
    public static Collider[] OverlapSphere(Vector3 position, float radius) =>
        GameObject.scene.Select(g => g.GetComponent("Collider") as Collider).Where(c => c && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
}
