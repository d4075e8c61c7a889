// A plain stand-in for the Unity engine, written from what the scripts in src/ call: objects in one
// loaded scene, a frame loop that the start drives, box colliders, a simple 2D fall and typed keys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    public enum KeyCode { Space, LeftShift, LeftArrow, RightArrow }

    /// <summary>
    /// The frame loop and the loaded scene; the start steps it once a frame with the keys held.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> Scene = new();
        internal static readonly HashSet<GameObject> destroyed = new();
        internal static Action next;
        static HashSet<(Collider2D, Collider2D)> touching = new();

        public static void Step(float deltaTime, params KeyCode[] keys)
        {
            if (next != null)
            {
                Scene.Clear();
                var build = next;
                next = null;
                build();
            }
            Time.deltaTime = deltaTime;
            Input.last = Input.keys;
            Input.keys = keys;
            var behaviours = All<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            // Every Update runs before the fall and the contact messages of the same step, whereas
            // Unity runs its physics step and contact callbacks before Update.
            foreach (var b in behaviours) b.Send("Update");
            var boxes = All<Collider2D>().ToList();
            foreach (var rb in All<Rigidbody2D>().ToList()) Fall(rb, boxes);
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject.GetComponent<Rigidbody2D>() == null && b.gameObject.GetComponent<Rigidbody2D>() == null || !Touch(a, b) || !now.Add((a, b)) || touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.Send("OnTriggerEnter2D", b);
                        b.gameObject.Send("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        a.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        b.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            touching = now;
            Scene.RemoveAll(destroyed.Contains);
            destroyed.Clear();
        }

        internal static IEnumerable<T> All<T>() => Scene.SelectMany(g => g.components).OfType<T>();

        static void Fall(Rigidbody2D rb, List<Collider2D> boxes)
        {
            var box = rb.gameObject.GetComponent<Collider2D>();
            ref var position = ref rb.transform.position;
            rb.velocity.y -= 9.81f * rb.gravityScale * Time.deltaTime;
            float bottom = position.y - box.size.y / 2;
            position += new Vector3(rb.velocity.x * Time.deltaTime, rb.velocity.y * Time.deltaTime, 0);
            foreach (var c in boxes)
            {
                // Only landing on a box from above is resolved; sideways and upward overlaps pass
                // through, whereas Unity's solver pushes dynamic bodies out on every side.
                if (c == box || c.isTrigger || box.isTrigger || rb.velocity.y >= 0 || !Touch(box, c)) continue;
                float top = c.transform.position.y + c.size.y / 2;
                if (bottom < top) continue;
                position.y = top + box.size.y / 2;
                rb.velocity.y = 0;
            }
        }

        static bool Touch(Collider2D a, Collider2D b) =>
            Math.Abs(a.transform.position.x - b.transform.position.x) <= (a.size.x + b.size.x) / 2 &&
            Math.Abs(a.transform.position.y - b.transform.position.y) <= (a.size.y + b.size.y) / 2;
    }

    public class Object
    {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { layer = original.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components) copy.Add((Component)Activator.CreateInstance(c.GetType()));
            for (int i = 0; i < original.components.Count; i++)
                for (var type = original.components[i].GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var value = field.GetValue(original.components[i]);
                        if (value == original) value = copy;
                        else if (value is Component part && part.gameObject == original) value = copy.components[original.components.IndexOf(part)];
                        field.SetValue(copy.components[i], value);
                    }
            return copy;
        }

        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);

        public static T FindObjectOfType<T>() => Engine.All<T>().FirstOrDefault();
    }

    /// <summary>
    /// A new object joins the loaded scene; a prefab is made with inScene false.
    /// </summary>
    public class GameObject : Object
    {
        public string name;
        public int layer;
        public Transform transform = new();
        internal readonly List<Component> components = new();

        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            if (inScene) Engine.Scene.Add(this);
        }

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.Scene.Find(g => g.name == name);

        internal void Send(string message, object arg)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Send(message, arg);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool started;
    }

    public class MonoBehaviour : Component
    {
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Transform
    {
        public Vector3 position;
        public Vector3 localScale = new(1, 1, 1);
        public Quaternion rotation = new(0, 0, 0, 1);

        public void Rotate(float x, float y, float z) => rotation *= Quaternion.Euler(x, y, z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 down => new(0, -1);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Quaternion Euler(float x, float y, float z) => Radians(x * MathF.PI / 180, y * MathF.PI / 180, z * MathF.PI / 180);

        // Turns about z, then x, then y.
        internal static Quaternion Radians(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

        static Quaternion Axis(float x, float y, float z, float angle) =>
            new(x * MathF.Sin(angle / 2), y * MathF.Sin(angle / 2), z * MathF.Sin(angle / 2), MathF.Cos(angle / 2));
    }

    public struct LayerMask
    {
        int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int value) => new() { value = value };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    /// <summary>
    /// A box of size around its object's position.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size = new(1, 1);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        internal Collider2D hit;
        public static implicit operator bool(RaycastHit2D h) => h.hit != null;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            foreach (var g in Engine.Scene)
            {
                var c = g.GetComponent<Collider2D>();
                if (c == null || (layerMask >> g.layer & 1) == 0) continue;
                float near = 0, far = distance;
                Clip(origin.x, direction.x, g.transform.position.x, c.size.x, ref near, ref far);
                Clip(origin.y, direction.y, g.transform.position.y, c.size.y, ref near, ref far);
                // Gives the first hit in scene order, whereas Unity's Raycast gives the closest
                // one.
                if (near <= far) return new RaycastHit2D { hit = c };
            }
            return default;
        }

        static void Clip(float origin, float direction, float centre, float size, ref float near, ref float far)
        {
            float low = centre - size / 2 - origin, high = centre + size / 2 - origin;
            if (direction == 0)
            {
                if (low > 0 || high < 0) far = -1;
                return;
            }
            near = Math.Max(near, Math.Min(low / direction, high / direction));
            far = Math.Min(far, Math.Max(low / direction, high / direction));
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// The keys held in this frame, set by the start; the Horizontal axis is RightArrow less LeftArrow.
    /// </summary>
    public static class Input
    {
        internal static KeyCode[] keys = { }, last = { };

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !last.Contains(key);

        /// <summary>
        /// The axis name is ignored, so any name reads the arrows, whereas Unity reads the named
        /// axis and throws for one that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axis) => (keys.Contains(KeyCode.RightArrow) ? 1 : 0) - (keys.Contains(KeyCode.LeftArrow) ? 1 : 0);
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);

        /// <summary>
        /// The result never reaches max, whereas Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The scenes in the build by name, each with what builds it; a load happens at the start of the next frame.
    /// </summary>
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> scenes = new();

        public static void LoadScene(string sceneName) => Engine.next = scenes[sceneName];
    }
}

namespace Unity.Mathematics
{
    public struct quaternion
    {
        UnityEngine.Quaternion value;

        public static quaternion Euler(float x, float y, float z) => new() { value = UnityEngine.Quaternion.Radians(x, y, z) };

        public static implicit operator UnityEngine.Quaternion(quaternion q) => q.value;
    }
}
