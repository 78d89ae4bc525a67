// Stand-in for the Unity engine's built-in components and assets: they keep their state to be read; there is no renderer, mixer or physics solver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private static readonly List<Camera> all = new List<Camera>();

        public float orthographicSize = 5f;
        public float aspect = 9f / 16f;
        public RenderTexture targetTexture;

        public Camera() { all.Add(this); }

        // The first enabled camera, on an active object, tagged "MainCamera".
        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c == null);
                return all.Find(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera");
            }
        }

        public void Render() { }
    }

    public class Sprite : Object
    {
        private Sprite() { }

        public Bounds bounds { get; private set; }

        // Host: a blank placeholder sprite of the given size in world units, centred on its pivot.
        public static Sprite Create(string name, Vector2 size)
        {
            return new Sprite { name = name, bounds = new Bounds(new Vector3(0f, 0f, 0f), size) };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public enum TextureFormat { ARGB32 = 5 }

    public class Texture : Object
    {
        internal int w, h;
        public virtual int width { get { return w; } }
        public virtual int height { get { return h; } }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { w = width; h = height; }

        // No pixels are kept.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth) { w = width; h = height; }
    }

    public class AudioClip : Object
    {
        private AudioClip() { }

        public float length { get; private set; }

        // Host: a silent placeholder clip that "plays" for the given seconds.
        public static AudioClip Create(string name, float length = 1f) { return new AudioClip { name = name, length = length }; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        private bool playing, pending;
        private float playedTime;

        public bool isPlaying { get { return playing; } }

        // Prints one line when something would be heard.
        public void Play()
        {
            pending = false;
            if (clip == null || !isActiveAndEnabled) return;
            playing = true;
            playedTime = 0f;
            if (!mute && volume > 0f) Console.WriteLine("[sound] " + clip.name);
        }

        public void Stop() { playing = pending = false; }

        // Play on awake starts at the first Update, once the scripts have set mute, volume and enabled.
        private void OnEnable() { pending = playOnAwake; }
        private void OnDisable() { playing = pending = false; }

        private void Update()
        {
            if (pending) Play();
            if (!playing || loop || clip == null) return;
            playedTime += Time.unscaledDeltaTime * Math.Abs(pitch);
            if (playedTime >= clip.length) playing = false;
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        // Host: the last trigger set, to be read.
        public string lastTrigger { get; private set; }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var value) && value; }
        public void SetTrigger(string name) { lastTrigger = name; }
    }

    // A Behaviour here (a Component in the engine) so that activating its object restarts it, as play-on-awake does.
    // No particles are emitted over time: only Emit makes them; they live main.startLifetime seconds where they were emitted.
    public class ParticleSystem : Behaviour
    {
        public struct Particle
        {
            public Vector3 position;
            internal float age;
        }

        public struct MainModule
        {
            private readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }

            public int maxParticles { get { return system.maxParticles; } set { system.maxParticles = value; } }
            public float duration { get { return system.duration; } set { system.duration = value; } }
            public bool loop { get { return system.loop; } set { system.loop = value; } }
            public bool playOnAwake { get { return system.playOnAwake; } set { system.playOnAwake = value; } }
            public float startLifetime { get { return system.startLifetime; } set { system.startLifetime = value; } }
        }

        private int maxParticles = 1000;
        private float duration = 5f;
        private bool loop = true;
        private bool playOnAwake = true;
        private float startLifetime = 5f;
        private bool playing, paused, emitting;
        private List<Particle> particles = new List<Particle>();

        public MainModule main { get { return new MainModule(this); } }
        public float time { get; set; }
        public bool isPlaying { get { return playing && !paused; } }
        public bool isEmitting { get { return playing && emitting; } }

        public void Play()
        {
            if (!playing) time = 0f;
            playing = emitting = true;
            paused = false;
        }

        public void Stop() { emitting = false; if (particles.Count == 0) playing = false; }

        public void Emit(int count)
        {
            for (int i = 0; i < count && particles.Count < maxParticles; i++) particles.Add(new Particle { position = transform.position });
        }

        // Steps the system by t seconds by hand and leaves it paused, as the engine does.
        public void Simulate(float t, bool withChildren, bool restart)
        {
            if (restart) { particles.Clear(); time = 0f; playing = emitting = true; }
            Advance(t);
            paused = true;
        }

        public int GetParticles(Particle[] target)
        {
            int n = Math.Min(target.Length, particles.Count);
            particles.CopyTo(0, target, 0, n);
            return n;
        }

        public void SetParticles(Particle[] source, int size)
        {
            particles.Clear();
            for (int i = 0; i < size && i < source.Length; i++) particles.Add(source[i]);
        }

        private void OnEnable() { particles.Clear(); playing = paused = false; if (playOnAwake) Play(); }
        private void OnDisable() { particles.Clear(); playing = false; }
        private void Update() { if (!paused) Advance(Time.deltaTime); }

        private void Advance(float dt)
        {
            particles.RemoveAll(p => p.age + dt >= startLifetime);
            for (int i = 0; i < particles.Count; i++) { var p = particles[i]; p.age += dt; particles[i] = p; }
            if (!playing) return;
            time += dt;
            if (time >= duration)
            {
                if (loop) time %= duration; else { time = duration; emitting = false; }
            }
            if (!emitting && particles.Count == 0) playing = false;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
    }

    // No collisions are detected: a simulated body falls by gravity and moves by its velocity each frame.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public bool simulated = true;

        private void FixedUpdate()
        {
            if (!simulated) return;
            float dt = Time.deltaTime;
            velocity = velocity + new Vector2(Physics2D.gravity.x * gravityScale * dt, Physics2D.gravity.y * gravityScale * dt);
            transform.position = transform.position + (Vector3)velocity * dt;
            transform.localRotation = transform.localRotation * Quaternion.Euler(0f, 0f, angularVelocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        // The body on this object or the nearest parent.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        // Host: a contact with the other collider, moving at relativeVelocity against this one.
        public Collision2D(Collider2D collider, Vector2 relativeVelocity)
        {
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
        }

        public Collider2D collider { get; private set; }
        public Rigidbody2D rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
        public Vector2 relativeVelocity { get; private set; }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("[vibrate]"); }
    }

    public static class Gizmos
    {
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
