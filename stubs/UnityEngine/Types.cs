// Stand-in for the Unity engine's value types, attributes, assets and built-in components. Renderers,
// audio, animators, cameras, textures, fonts and materials only keep their state; a particle system
// plays for its duration, then stops.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        /// <summary>
        /// Prints the full float values, as Vector3 does too; Unity rounds each to a few decimals.
        /// </summary>
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        internal bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }

        /// <summary>
        /// Both are empty here; Unity's write the pixels into the texture and upload them.
        /// </summary>
        public void SetPixels(Color[] colors) { }
        public void Apply() { }
    }

    public class Font : Object
    {
        public Material material = new Material();
    }

    public class AnimationClip : Object
    {
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        public Material sharedMaterial;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer
    {
    }

    public enum TextAnchor
    {
        MiddleCenter = 4
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text;
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public Color color;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public int cullingMask = -1;

        /// <summary>
        /// Gives the position back unchanged, where Unity converts screen pixels to world space
        /// through the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public class AudioSource : Behaviour
    {
    }

    public class Animator : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public float time;
        public bool enableEmission = true;
        [SerializeField] bool playing;

        public bool isStopped { get { return !playing; } }

        public void Play()
        {
            if (!playing)
                time = 0;
            playing = true;
            if (!Player.particles.Contains(this))
                Player.particles.Add(this);
        }

        public void Stop()
        {
            playing = false;
            Player.particles.Remove(this);
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
        }

        internal void Advance(float dt)
        {
            if (destroyed || !gameObject.activeInHierarchy)
                return;
            time += dt;
            // Stops after one duration, as if looping were off; a Unity system with looping on
            // keeps playing.
            if (time >= duration)
                Stop();
        }
    }

    public static class Mathf
    {
        public static int Min(int a, int b) { return a < b ? a : b; }
    }

    public static class LayerMask
    {
        internal static readonly System.Collections.Generic.List<string> layers = new System.Collections.Generic.List<string> { "Default" };

        /// <summary>
        /// Knows only Default unless layers is added to; Unity also has built-in layers such as UI
        /// at 5.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return layers.IndexOf(layerName);
        }
    }
}
