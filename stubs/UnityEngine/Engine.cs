// Stand-in for the Unity engine's objects and components: a plain version of the members that
// the scripts in src/ call, without rendering or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A copy of a GameObject with copies of its components, in the scene.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, the copy keeps the source's name without "(Clone)" and takes no
            // children. Anything but a GameObject fails this cast, where Unity copies any Object.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in source.GetComponents<Component>())
            {
                if (!(c is Transform))
                {
                    copy.Attach(c.Copy());
                }
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        // Active objects only, as in Unity.
        public static GameObject Find(string name)
        {
            return PlayerLoop.objects.Find(g => g.name == name && g.activeInHierarchy);
        }

        // Null GUIStyle fields are filled, as Unity's serializer does, and named after the field.
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            foreach (FieldInfo f in typeof(T).GetFields())
            {
                if (f.FieldType == typeof(GUIStyle) && f.GetValue(c) == null)
                {
                    f.SetValue(c, new GUIStyle { name = f.Name });
                }
            }
            return Attach(c);
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                b.started = false;
                // Awake runs on attach even when the object is inactive. Unity waits until the
                // object is active.
                PlayerLoop.Call(b, "Awake");
            }
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Here a message that no component receives is dropped silently. Unity's SendMessage logs
        /// an error for it by default.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, PlayerLoop.flags);
                if (m != null)
                {
                    m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public AudioSource audio => GetComponent<AudioSource>();
        public Light light => GetComponent<Light>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // A child sits at its parent's position plus its own offset and turns with its parent's yaw.
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation;

        /// <summary>
        /// The parent's rotation and scale don't move the offset here. Unity rotates and scales
        /// localPosition by the parent.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : Turned(localRotation, parent.rotation.eulerAngles.y);
            set => localRotation = parent == null ? value : Turned(value, -parent.rotation.eulerAngles.y);
        }

        static Quaternion Turned(Quaternion q, float yaw)
        {
            Vector3 e = q.eulerAngles;
            return Quaternion.Euler(e.x, e.y + yaw, e.z);
        }
    }

    public class Renderer : Component
    {
        Material[] slots = new Material[0];

        // The getter hands back a copy of the array, as Unity's does.
        public Material[] materials
        {
            get => (Material[])slots.Clone();
            set => slots = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Texture2D : Object
    {
    }

    public class Font : Object
    {
    }

    public class AudioSource : Component
    {
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true from then on. Unity's turns false when the clip ends.
            isPlaying = true;
        }
    }

    public class Light : Component
    {
        public float intensity = 1;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collider : Component
    {
    }

    public class WheelCollider : Collider
    {
        public float rpm, motorTorque, steerAngle, brakeTorque;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
    }
}
