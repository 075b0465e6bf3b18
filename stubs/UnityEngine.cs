// Stand-in for the Unity engine, which can't be had here: one scene of objects, scripts reached by messages, and a clock that the host moves on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj, float t)
        {
            // Unlike Unity, removal waits until Time.Advance passes t, and removing a GameObject
            // only unlinks it from its parent or the roots.
            Time.At(t, obj.Remove);
        }

        internal virtual void Remove()
        {
        }
    }

    public class GameObject : Object
    {
        public static readonly List<GameObject> roots = new();
        internal readonly List<Component> components = new();
        readonly List<GameObject> children = new();
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            transform.parent = parent?.transform;
            (parent?.children ?? roots).Add(this);
        }

        /// <summary>
        /// The first part is matched only among roots, unlike Unity, which finds a single name
        /// anywhere in the scene.
        /// </summary>
        public static GameObject Find(string path)
        {
            var level = roots;
            GameObject found = null;
            foreach (var part in path.Split('/'))
            {
                found = level.Find(o => o.name == part);
                level = found?.children ?? new();
            }
            return found;
        }

        /// <summary>
        /// Unlike Unity, no Awake or Start is called here; callers broadcast Start themselves.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();

        public void BroadcastMessage(string methodName, object parameter = null)
        {
            foreach (var script in GetComponentsInChildren<MonoBehaviour>())
            {
                var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { parameter });
            }
        }

        internal override void Remove()
        {
            (transform.parent?.gameObject.children ?? roots).Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public void BroadcastMessage(string methodName) => gameObject.BroadcastMessage(methodName);

        internal override void Remove()
        {
            gameObject.components.Remove(this);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Any other yield resumes at the next Advance instead of the next frame.
                Time.At((routine.Current as WaitForSeconds)?.seconds ?? 0f, () => StartCoroutine(routine));
            }
        }
    }

    public record WaitForSeconds(float seconds);

    public static class Time
    {
        static readonly List<(float at, Action run)> due = new();
        public static float time { get; private set; }

        internal static void At(float delay, Action run) => due.Add((time + delay, run));

        public static void Advance(float seconds)
        {
            var end = time + seconds;
            while (due.Count > 0 && due.MinBy(d => d.at) is var next && next.at <= end)
            {
                due.Remove(next);
                time = next.at;
                next.run();
            }
            time = end;
        }
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Screen
    {
        public static int width, height;
    }

    public enum TouchPhase
    {
        Began
    }

    public record struct Touch(TouchPhase phase, int fingerId = 0);

    public static class Input
    {
        public static Touch[] touches = { };
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z);

    public record struct Color(float r, float g, float b, float a);

    public class Sprite : Object;

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class ParticleSystem : Component
    {
        public float playbackSpeed;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, while Unity would add that component along with the script.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }

    public class Collider : Component;

    public class MeshCollider : Collider;

    public class BoxCollider : Collider;

    public class SphereCollider : Collider;

    public class CapsuleCollider : Collider;

    public class WheelCollider : Collider;

    public class MeshRenderer : Component;
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new();
        public bool pointerOverUI;

        public bool IsPointerOverGameObject(int pointerId) => pointerOverUI;
    }
}
