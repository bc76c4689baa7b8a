// Stand-in for the Unity engine (namespace UnityEngine), which no registry serves: not the engine, only
// the members that src/ and the example use. Nothing is drawn or animated. Transform.position adds the
// parents' local positions; rotation is kept as Euler angles and turns no child; setting parent keeps
// localPosition. Time.deltaTime is set by the host (the example) every frame, as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        /// <summary>
        /// A copy of a GameObject with its children and components, placed at the original's position.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here, since any other Object fails the cast with
            // InvalidCastException, whereas Unity also clones components and assets; the copy also
            // keeps the original's name, where Unity appends (Clone).
            return ((GameObject)original).copy(null);
        }

        public static void Destroy(Object obj)
        {
            // Destruction takes effect at once here, so the object compares equal to null on the
            // next line; Unity delays it until after the current frame's Update loop.
            obj.destroy();
        }

        internal virtual void destroy()
        {
            destroyed = true;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool a_null = a is null || a.destroyed;
            bool b_null = b is null || b.destroyed;
            return a_null || b_null ? a_null && b_null : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object obj && this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// No Awake or OnEnable runs here, unlike Unity, which calls Awake on an added
        /// MonoBehaviour at once; the host calls Start itself by reflection.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject copy(Transform parent)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.localPosition = parent == null ? transform.position : transform.localPosition;
            go.transform.rotation = transform.rotation;
            foreach (Component component in components)
            {
                if (component != transform)
                {
                    go.components.Add(component.copyTo(go));
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.copy(go.transform);
            }
            return go;
        }

        internal override void destroy()
        {
            base.destroy();
            transform.parent = null;
            foreach (Component component in components)
            {
                component.destroy();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.destroy();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Renderer renderer
        {
            get { return gameObject.GetComponent<Renderer>(); }
        }

        internal virtual Component copyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parent_transform;

        public Transform parent
        {
            get { return parent_transform; }
            set
            {
                if (parent_transform != null)
                {
                    parent_transform.children.Remove(this);
                }
                parent_transform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform FindChild(string name)
        {
            return children.Find(child => child.gameObject.name == name);
        }

        public void Rotate(Vector3 eulers)
        {
            rotation.eulerAngles = rotation.eulerAngles + eulers;
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float to_degrees = 180 / MathF.PI;
            rotation.eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * to_degrees, MathF.Atan2(d.x, d.z) * to_degrees, 0);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class AnimationState
    {
        public float speed = 1;
        public bool enabled;
    }

    public class Animation : Behaviour
    {
        public bool playAutomatically = true;
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// An unknown clip name makes a new state here, while Unity's indexer gives null for a clip
        /// the Animation lacks.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name))
                {
                    states[name] = new AnimationState();
                }
                return states[name];
            }
        }

        /// <summary>
        /// Marks the named clip as the one playing.
        /// </summary>
        public void Play(string name)
        {
            foreach (AnimationState state in states.Values)
            {
                state.enabled = false;
            }
            this[name].enabled = true;
        }

        internal override Component copyTo(GameObject owner)
        {
            Animation copy = (Animation)base.copyTo(owner);
            copy.states = new Dictionary<string, AnimationState>();
            return copy;
        }
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override Component copyTo(GameObject owner)
        {
            Renderer copy = (Renderer)base.copyTo(owner);
            copy.material = new Material();
            copy.material.mainTexture = material.mainTexture;
            return copy;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// A whole number from min up to max, max left out.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }
}
