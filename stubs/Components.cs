// Stand-in for the Unity engine (UnityEngine): not Unity. Built-in components keep their state and draw or play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        /// <summary>
        /// The pivot is ignored in this stub, unlike Unity, which stores it on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = "sprite" };
        public static Sprite Blank(string name) => new Sprite { name = name, texture = new Texture2D(1, 1), rect = new Rect(0, 0, 1, 1) };
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
        public readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
        public void SetTexture(string name, Texture2D t) => textures[name] = t;
        public void SetTextureOffset(string name, Vector2 v) => offsets[name] = v;
        public void SetTextureScale(string name, Vector2 v) => scales[name] = v;
    }
    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    /// <summary>Keeps the state that the scripts set (the state played, its parameters); plays nothing.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string state = "";
        public float speed = 1;
        public void Play(string stateName) => state = stateName;
        public void Play(string stateName, int layer) => state = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        public void SetInteger(string n, int v) => parameters[n] = v;
        public int GetInteger(string n) => parameters.TryGetValue(n, out var v) && v is int i ? i : 0;
        public bool GetBool(string n) => parameters.TryGetValue(n, out var v) && v is bool b && b;
        public void SetFloat(string n, float v) => parameters[n] = v;
    }

    /// <summary>The legacy Animation component: remembers the clip played.</summary>
    public class Animation : Behaviour
    {
        public string playing = "";
        public bool isPlaying => playing != "";
        public bool Play() { playing = "default"; return true; }
        public bool Play(string clip) { playing = clip; return true; }
        public void Stop() => playing = "";
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop in this stub, unlike Unity, where it turns false once a
        /// non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>Emits no particles; keeps whether it plays, and the particles that a script sets.</summary>
    public class ParticleSystem : Component
    {
        public struct Particle { public Vector3 position, velocity; }
        public struct MainModule { internal ParticleSystem ps; public int maxParticles { get => ps.maxParticles; set => ps.maxParticles = value; } }
        Particle[] particles = new Particle[0];
        internal int maxParticles = 100;
        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule { ps = this };
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Clear() => particles = new Particle[0];
        public void Emit(int count) { }
        public int GetParticles(Particle[] into)
        {
            int n = Math.Min(into.Length, particles.Length);
            Array.Copy(particles, into, n);
            return n;
        }
        public void SetParticles(Particle[] from, int size)
        {
            particles = new Particle[size];
            Array.Copy(from, particles, size);
        }
    }

    public class Camera : Behaviour
    {
        static Camera mainCamera;
        /// <summary>
        /// Here any Camera found is cached and may be assigned, unlike Unity, whose read-only
        /// Camera.main returns an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get => mainCamera ? mainCamera : (mainCamera = FindObjectOfType<Camera>()); set => mainCamera = value; }
        public float orthographicSize = 5;
        /// <summary>Screen pixels to world units: a screen of 720 x 1280 seen by an orthographic camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }
}

namespace UnityEngine.U2D
{
    /// <summary>An atlas of sprites by name; a missing name gets a blank placeholder sprite of that name.</summary>
    public class SpriteAtlas : Object
    {
        readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
        public Sprite GetSprite(string name)
        {
            if (name == null) return null;
            // A missing name gives a placeholder in this stub, unlike Unity, which returns null.
            if (!sprites.TryGetValue(name, out var s)) sprites[name] = s = Sprite.Blank(name);
            return s;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}
