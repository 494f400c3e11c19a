// Stand-in of the game engine (not the engine): the built-in components, ray casts, input and scene
// loading that the scripts call. No physics simulation, rendering, sound or animation clips.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Camera : Behaviour {
        public float fieldOfView = 60;

        public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
        public static Camera mainCamera { get { return main; } }

        float HalfHeight(float depth) { return (float)Math.Tan(fieldOfView * Math.PI / 360) * depth; }

        /// <summary>Pixel x and y, and z units in front of the camera, to a point in the world.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) {
            float h = HalfHeight(p.z), aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((2 * p.x / Screen.width - 1) * h * aspect, (2 * p.y / Screen.height - 1) * h, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 p) {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(local.z), aspect = (float)Screen.width / Screen.height;
            return new Vector3((local.x / (h * aspect) + 1) * Screen.width / 2, (local.y / h + 1) * Screen.height / 2, local.z);
        }

        public Ray ScreenPointToRay(Vector3 p) {
            return new Ray(transform.position, (ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - transform.position).normalized);
        }
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour {
        public LightShadows shadows;
    }

    public class Texture {
        public int width, height;
    }

    public class Material {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture mainTexture;

        public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : new Color(0, 0, 0, 0); }
        public void SetColor(string property, Color color) { colors[property] = color; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        internal Material Copy() { return new Material { colors = new Dictionary<string, Color>(colors), mainTexture = mainTexture }; }
    }

    public class Renderer : Component {
        public bool enabled = true;
        public Material[] materials = { new Material() };
        /// <summary>
        /// The material getter here hands back the shared material itself, unlike Unity, which
        /// makes a copy of the shared material for this renderer on first access.
        /// </summary>
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
        public Material sharedMaterial { get { return materials[0]; } }

        /// <summary>A copy gets its own materials, so that changing one copy's colours leaves the others.</summary>
        internal override Component Copy() {
            var copy = (Renderer)base.Copy();
            copy.materials = materials.Select(m => m.Copy()).ToArray();
            return copy;
        }
    }

    public class TextMesh : Component {
        public string text;
    }

    public class AudioSource : Behaviour {
        public bool loop;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    public enum ForceMode { Force, VelocityChange }

    /// <summary>The frame loop moves a body that is not kinematic by its velocity; there is no gravity.</summary>
    public class Rigidbody : Component {
        public bool isKinematic;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
            // The change to velocity takes effect at once, and force is not divided by any mass,
            // whereas Unity divides it by the body's mass and applies it in the next physics step.
            velocity += mode == ForceMode.VelocityChange ? force : force * Time.deltaTime;
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * force, mode); }
    }

    public class Collider : Component {
        public bool isTrigger;
    }

    public class BoxCollider : Collider {
        public Vector3 size = Vector3.one;
    }

    public class CharacterController : Collider {
        /// <summary>
        /// Always grounded here, unlike Unity, where this reports whether the last move touched the
        /// ground.
        /// </summary>
        public bool isGrounded { get { return true; } }

        /// <summary>
        /// The y speed is dropped, as in Unity, but no gravity is added and nothing blocks the
        /// move, unlike Unity.
        /// </summary>
        public void SimpleMove(Vector3 speed) { transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime; }
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public struct ContactPoint { }

    public class Collision {
        public GameObject gameObject;
        public ContactPoint[] contacts = { new ContactPoint() };
    }

    public struct Ray {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit {
        public Collider collider;
    }

    public static class Physics {
        /// <summary>The nearest BoxCollider, centred on its object and not turned, that the ray meets.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (var box in Engine.Live().SelectMany(g => g.components.OfType<BoxCollider>())) {
                Vector3 low = box.transform.position - box.size / 2, high = box.transform.position + box.size / 2;
                // enter starts at 0, so a ray whose origin lies inside a box hits it at distance
                // 0; Unity's Raycast does not detect colliders that contain the ray's origin.
                float enter = 0, exit = nearest;
                for (int i = 0; i < 3 && enter <= exit; i++) {
                    float a = (low[i] - ray.origin[i]) / ray.direction[i], b = (high[i] - ray.origin[i]) / ray.direction[i];
                    if (float.IsNaN(a) || float.IsNaN(b)) continue;
                    enter = Math.Max(enter, Math.Min(a, b));
                    exit = Math.Min(exit, Math.Max(a, b));
                }
                if (enter <= exit) {
                    nearest = enter;
                    hit.collider = box;
                }
            }
            return hit.collider != null;
        }
    }

    public static class Input {
        public static Vector3 mousePosition;
        /// <summary>Set by the host to the button released in the coming frame; cleared after it.</summary>
        public static int releasedButton = -1;

        public static bool GetMouseButtonUp(int button) { return button == releasedButton; }
    }

    public class AsyncOperation {
        public bool isDone;
    }

    /// <summary>Loading records the level and ends the current scene: its objects go at the end of the frame.</summary>
    public static class Application {
        public static int loadedLevel;
        public static string loadedLevelName;

        public static void LoadLevel(int index) {
            loadedLevel = index;
            EndScene();
        }

        public static AsyncOperation LoadLevelAsync(string name) {
            loadedLevelName = name;
            EndScene();
            // The operation is done as soon as it is returned, unlike Unity, where isDone stays
            // false until the level has loaded.
            return new AsyncOperation { isDone = true };
        }

        static void EndScene() { Engine.scene.ForEach(g => Object.Destroy(g)); }
    }
}
