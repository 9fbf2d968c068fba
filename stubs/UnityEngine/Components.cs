// Stand-in for the Unity engine (not the engine itself): the built-in components the game's
// scripts use. Nothing is simulated, drawn or heard: forces add up, sounds played are recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float drag { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        [NonSerialized] internal Vector3 force;
        [NonSerialized] internal bool awake;

        /// <summary>
        /// Forces only add up in this field and velocity never changes from them, unlike Unity,
        /// where the physics step turns added forces into motion.
        /// </summary>
        public void AddForce(Vector3 f) { force = force + f; }

        public void WakeUp() { awake = true; }
    }

    public class ConstantForce : Behaviour { }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class Collision
    {
        internal Collision(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        private Material sharedMaterial;
        [NonSerialized] private bool ownsMaterial;

        /// <summary>The renderer's own instance, made on first use as in Unity.</summary>
        public Material material
        {
            get
            {
                if (!ownsMaterial)
                {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    ownsMaterial = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class ParticleRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        [NonSerialized] internal readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material() { }

        internal Material(Material source) { values = new Dictionary<string, object>(source.values); }

        private T Get<T>(string key) { return values.TryGetValue(key, out object v) ? (T)v : default(T); }

        public void SetFloat(string name, float value) { values["f" + name] = value; }
        public float GetFloat(string name) { return Get<float>("f" + name); }
        public void SetColor(string name, Color value) { values["c" + name] = value; }
        public Color GetColor(string name) { return Get<Color>("c" + name); }
        public void SetTexture(string name, Texture value) { values["t" + name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>("t" + name); }
        public void SetTextureOffset(string name, Vector2 value) { values["o" + name] = value; }
        public Vector2 GetTextureOffset(string name) { return Get<Vector2>("o" + name); }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public class Animation : Behaviour
    {
        [NonSerialized] internal int plays;

        /// <summary>
        /// Always returns true and only counts plays, unlike Unity, which returns false when there
        /// is no clip to play.
        /// </summary>
        public bool Play() { plays++; return true; }
    }

    public class Camera : Behaviour
    {
        public float[] layerCullDistances { get; set; } = new float[32];
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A silent clip of that many samples at that frequency.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>Every clip started, in order.</summary>
        [NonSerialized] internal readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }

        public void Play()
        {
            played.Add(clip);
            // isPlaying stays true until Stop, unlike Unity, where it turns false once a
            // non-looping clip ends.
            isPlaying = true;
        }

        public void Stop() { isPlaying = false; }
    }
}
