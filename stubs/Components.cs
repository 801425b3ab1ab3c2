// Stand-in for the game engine's components and services (UnityEngine): renderers, sound, physics
// bodies and colliders, assets, saved values and the application. No physics, drawing or sound:
// each holds its values so that they can be read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Texture : Object { }

    public class MovieTexture : Texture
    {
        float startedAt = float.NaN;
        public float duration { get; set; }
        public AudioClip audioClip { get; set; }
        public void Play() => startedAt = Time.unscaledTime;
        // Plays until its duration has passed in real time.
        public bool isPlaying => Time.unscaledTime - startedAt < duration;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Material() { }
        public Material(Material source) { offsets = new Dictionary<string, Vector2>(source.offsets); }
        public Vector2 GetTextureOffset(string propertyName) => offsets.GetValueOrDefault(propertyName);
        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
    }

    public class Renderer : Component
    {
        Material own;
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
        // The renderer's own copy of its material, made on first use.
        public Material material => own ??= sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);

        internal override Component Copy()
        {
            var copy = (Renderer)base.Copy();
            copy.own = null;
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> values = new Dictionary<string, bool>();
        public float speed { get; set; } = 1;
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
        public bool GetBool(string name) => values.GetValueOrDefault(name);

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.values = new Dictionary<string, bool>(values);
            return copy;
        }
    }

    public class AudioSource : Behaviour
    {
        public List<AudioClip> played { get; private set; } = new List<AudioClip>();
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
        public void Play()
        {
            played.Add(clip);
            isPlaying = true;
        }

        internal override Component Copy()
        {
            var copy = (AudioSource)base.Copy();
            copy.played = new List<AudioClip>();
            return copy;
        }
    }

    public enum ForceMode2D { Force, Impulse }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        const float step = 0.02f;
        public float mass { get; set; } = 1;
        public RigidbodyConstraints2D constraints { get; set; }
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }

        // A force acts for one physics step; an impulse changes the velocity at once.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * ((mode == ForceMode2D.Impulse ? 1 : step) / mass);

        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force) =>
            AddForce(transform.rotation * (Vector3)relativeForce, mode);

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) =>
            angularVelocity += torque * (mode == ForceMode2D.Impulse ? 1 : step) / mass;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }

    public class Collision2D
    {
        // Made by the stand-in's caller from the other object, the relative velocity and the contact points.
        public Collision2D(GameObject other, Vector2 relativeVelocity, params Vector2[] contactPoints)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
            contacts = contactPoints.Select(p => new ContactPoint2D { point = p }).ToArray();
        }
        public GameObject gameObject { get; }
        public Vector2 relativeVelocity { get; }
        public ContactPoint2D[] contacts { get; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        // Hits the first enabled collider of an active object whose 1x1 box, times its scale, holds the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
        {
            collider = Engine.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).FirstOrDefault(c => c.enabled && Holds(c.transform, origin))
        };

        static bool Holds(Transform t, Vector2 p) =>
            Math.Abs(p.x - t.position.x) <= t.localScale.x / 2 && Math.Abs(p.y - t.position.y) <= t.localScale.y / 2;
    }

    public class Camera
    {
        public static Camera main { get; } = new Camera();
        /// <summary>
        /// Returns the screen position unchanged in this stub, unlike Unity, which maps it through
        /// the camera's projection and transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 in this stub, unlike Unity, which reports the current screen or window
        /// height.
        /// </summary>
        public static int height => 1080;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        // What was asked of the platform; nothing is opened or quit here.
        public static string openedURL;
        public static bool quitAsked;
        public static void OpenURL(string url) => openedURL = url;
        public static void Quit() => quitAsked = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
