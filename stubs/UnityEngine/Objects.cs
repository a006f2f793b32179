// Stands in for Unity's engine (UnityEngine): objects and components, written from the calls of src/, the example and tests.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;

        /// <summary>
        /// Both overloads cast to GameObject, so passing a component throws here, while Unity
        /// copies the component's whole object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Copy((GameObject)original);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Copy((GameObject)original, position, rotation);

        /// <summary>
        /// Only GameObjects can be destroyed here; Unity also destroys single components.
        /// </summary>
        public static void Destroy(Object obj) => Engine.Destroy((GameObject)obj);
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool live;

        public GameObject(string name) {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => GetComponent<Transform>();

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value) => Engine.Send(gameObject, methodName, value);
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 up => rotation * Vector3.up;
    }

    /// <summary>Orthographic, on a 1280 x 720 screen whose origin is at the bottom left.</summary>
    public class Camera : Behaviour {
        public float orthographicSize = 5;

        /// <summary>
        /// Unity's Camera.main is the first enabled camera tagged MainCamera; here it is the first
        /// Camera in Engine.Objects, whatever its tag.
        /// </summary>
        public static Camera main => Engine.Objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float PixelsPerUnit => 360 / orthographicSize;

        public Vector3 WorldToScreenPoint(Vector3 position) {
            var c = transform.position;
            return new Vector3((position.x - c.x) * PixelsPerUnit + 640, (position.y - c.y) * PixelsPerUnit + 360, position.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) {
            var c = transform.position;
            return new Vector3((position.x - 640) / PixelsPerUnit + c.x, (position.y - 360) / PixelsPerUnit + c.y, position.z + c.z);
        }
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;

        public void AddForce(Vector2 force) => velocity += force * (0.02f / mass);
    }

    public class BoxCollider2D : Behaviour {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D {
        public GameObject gameObject;
    }

    public class Animator : Behaviour {
        public string state;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) => state = stateName;

        // A new dictionary on each change, so that an instantiated copy never shares its bools with the original.
        public void SetBool(string name, bool value) => bools = new Dictionary<string, bool>(bools) { [name] = value };

        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    /// <summary>A blank placeholder: a clip with a name and no sound.</summary>
    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() {
            // isPlaying never turns false here, unlike Unity, where it clears when the clip ends.
            isPlaying = true;
            Engine.Played.Add(clip?.name ?? gameObject.name);
        }
    }
}
