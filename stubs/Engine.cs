// Stand-in of the game engine (not the engine): objects, components, transforms and the frame loop
// that the host runs (Awake, Start, Update, coroutines, LateUpdate, destroys). No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// Object does not overload ==, so a destroyed object still compares unequal to null here,
    /// unlike Unity, where it compares equal to null.
    /// </summary>
    public class Object {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Only a GameObject can be copied, and only its own components are copied, without its
        /// children; Unity's Instantiate also copies components and clones the whole child
        /// hierarchy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                copy.Attach(c.Copy());
            return copy;
        }

        public static void Destroy(Object obj, float t = 0) {
            if (obj != null) Engine.doomed.Add((obj, Engine.time + t));
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool inScene;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name) {
            this.name = name;
            Engine.scene.Add(this);
            inScene = true;
            transform = AddComponent<Transform>();
        }

        public GameObject gameObject { get { return this; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) { activeSelf = value; }
        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
        public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

        internal Component Attach(Component c) {
            c.gameObject = this;
            components.Add(c);
            if (inScene && c is MonoBehaviour b) b.Call("Awake");
            return c;
        }

        /// <summary>
        /// A receiver without the method is silently skipped, unlike Unity, whose default
        /// SendMessage logs an error when no component has the method.
        /// </summary>
        public void SendMessage(string method, object value = null) {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(method, value);
        }

        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.Live().FirstOrDefault(g => g.tag == tag); }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() where T : Component {
            // Inactive children and disabled components are searched too, unlike Unity's
            // GetComponentInChildren(), which skips inactive game objects.
            return GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        internal override Component Copy() {
            var copy = (MonoBehaviour)base.Copy();
            copy.started = false;
            return copy;
        }

        internal void Call(string method, object value = null) {
            var m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (m == null) return;
            var result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            if (result is IEnumerator routine) StartCoroutine(routine);
        }

        public void StartCoroutine(IEnumerator routine) { StartCoroutine(routine, null); }

        internal void StartCoroutine(IEnumerator routine, string method) {
            var r = new Engine.Routine { owner = this, body = routine, method = method };
            Engine.routines.Add(r);
            Engine.Step(r);
        }

        /// <summary>
        /// GetMethod without binding flags finds only public methods, so a private coroutine name
        /// throws here, unlike Unity, which also starts non-public methods by name.
        /// </summary>
        public void StartCoroutine(string method) { StartCoroutine((IEnumerator)GetType().GetMethod(method).Invoke(this, null), method); }
        public void StopCoroutine(string method) { Engine.routines.RemoveAll(r => r.owner == this && r.method == method); }

        public void StopAllCoroutines() { Engine.routines.RemoveAll(r => r.owner == this); }
    }

    public class Transform : Component {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            // Only the parent's position and rotation are used; the parent's scale is ignored,
            // unlike Unity, where the parent's scale also affects the world position.
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root { get { return parent == null ? this : parent.root; } }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 point) { rotation = Quaternion.LookRotation(point - position); }
        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }

    public class WaitForSeconds {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>The host's frame loop: what the engine does each frame.</summary>
    public static class Engine {
        internal class Routine {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public int frame;
            public float resumeAt;
        }

        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(Object obj, float at)> doomed = new List<(Object, float)>();
        internal static int frame;
        internal static float time;
        const float Epsilon = 1e-4f;

        /// <summary>Starts a new empty scene with the clock, time scale, saved prefs and input cleared.</summary>
        public static void Reset() {
            scene.Clear();
            routines.Clear();
            doomed.Clear();
            time = 0;
            Time.timeScale = 1;
            PlayerPrefs.values.Clear();
            Application.loadedLevel = 0;
            Application.loadedLevelName = null;
            iTween.cameraFade = null;
        }

        /// <summary>Takes an object out of the scene, as a prefab asset: it gets no calls and is not found.</summary>
        public static GameObject Prefab(GameObject asset) {
            scene.Remove(asset);
            asset.inScene = false;
            return asset;
        }

        internal static IEnumerable<GameObject> Live() { return scene.Where(g => g.activeInHierarchy).ToList(); }

        static IEnumerable<MonoBehaviour> Scripts() {
            return Live().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled).ToList();
        }

        /// <summary>Runs one frame: new scripts start, then dt seconds pass before Update.</summary>
        public static void Frame(float dt) {
            frame++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            foreach (var b in Scripts().Where(b => !b.started)) {
                b.started = true;
                b.Call("Start");
            }
            time += Time.deltaTime;
            // Bodies move once per frame by the frame's deltaTime, not on Unity's fixed physics
            // timestep.
            foreach (var body in Live().Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null && !r.isKinematic))
                body.transform.position += body.velocity * Time.deltaTime;
            foreach (var b in Scripts()) b.Call("Update");
            foreach (var r in routines.ToList()) {
                if (r.owner.destroyed) routines.Remove(r);
                else if (r.frame < frame && time >= r.resumeAt - Epsilon && r.owner.gameObject.activeInHierarchy) Step(r);
            }
            foreach (var b in Scripts()) b.Call("LateUpdate");
            foreach (var d in doomed.ToList().Where(d => time >= d.at - Epsilon)) {
                doomed.Remove(d);
                Kill(d.obj);
            }
            Input.releasedButton = -1;
        }

        /// <summary>Runs frames of dt seconds over the given span.</summary>
        public static void Run(float seconds, float dt = 0.02f) {
            for (int i = (int)Math.Round(seconds / dt); i > 0; i--) Frame(dt);
        }

        internal static void Step(Routine r) {
            if (!r.body.MoveNext()) {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.resumeAt = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
        }

        static void Kill(Object obj) {
            obj.destroyed = true;
            if (obj is GameObject g) {
                foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                scene.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            } else if (obj is Component c) {
                c.gameObject.components.Remove(c);
            }
        }
    }
}
