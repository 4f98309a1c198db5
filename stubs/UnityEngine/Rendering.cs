// Stand-in for Unity's assets and visual components (Sprite, Texture, Material, renderers, Animator, Animation,
// ParticleSystem, AudioSource, Canvas, CanvasGroup, ...). The engine is not rebuilt here: values set are kept, never drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A material can be made here without a shader or a source material, which Unity's Material
    /// constructors do not allow.
    /// </summary>
    public class Texture : Object
    {
        public virtual int width { get; set; } = 64;
        public virtual int height { get; set; } = 64;
    }
    public class Sprite : Object
    {
        protected Sprite() { }
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
                public Material(Material source) { color = source.color; mainTexture = source.mainTexture; foreach (var p in source.props) props[p.Key] = p.Value; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public void SetColor(string prop, Color value) { if (prop == "_Color") color = value; else props[prop] = value; }
        public Color GetColor(string prop) => prop == "_Color" ? color : props.TryGetValue(prop, out object v) ? (Color)v : Color.white;
        public void SetTexture(string prop, Texture value) { if (prop == "_MainTex") mainTexture = value; else props[prop] = value; }
        public Texture GetTexture(string prop) => prop == "_MainTex" ? mainTexture : props.TryGetValue(prop, out object v) ? (Texture)v : null;
        public void SetFloat(string prop, float value) => props[prop] = value;
        public float GetFloat(string prop) => props.TryGetValue(prop, out object v) ? (float)v : 0;
    }

    public class Renderer : Component
    {
        Material[] mats = { new Material() };
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Here material and sharedMaterial return the same object, so a change through either
        /// reaches every holder of it; Unity's material getter makes a per-renderer copy of the
        /// shared material on first use.
        /// </summary>
        public Material material { get => mats.Length > 0 ? mats[0] : null; set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        /// <summary>
        /// The box is centred on the transform's position and sized by its lossy scale, not taken
        /// from a mesh as in Unity, so a unit scale always gives a 1×1×1 box.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer
    {
        public bool emitting { get; set; } = true;
        /// <summary>
        /// An empty body here, so trail points are never removed; Unity's Clear removes all of
        /// them.
        /// </summary>
        public void Clear() { }
    }

    public struct GradientColorKey { public Color color; public float time; public GradientColorKey(Color col, float time) { color = col; this.time = time; } }
    public struct GradientAlphaKey { public float alpha, time; public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; } }
    [Serializable]
    public class Gradient
    {
        public GradientColorKey[] colorKeys { get; set; } = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
        public GradientAlphaKey[] alphaKeys { get; set; } = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }
        public Color Evaluate(float t)
        {
            Color c = Pick(colorKeys, k => k.time, k => k.color, (a, b, f) => Color.Lerp(a, b, f), t);
            c.a = Pick(alphaKeys, k => k.time, k => k.alpha, (a, b, f) => Mathf.Lerp(a, b, f), t);
            return c;
        }
        static V Pick<K, V>(K[] keys, Func<K, float> time, Func<K, V> val, Func<V, V, float, V> lerp, float t)
        {
            if (keys == null || keys.Length == 0) return default;
            if (t <= time(keys[0])) return val(keys[0]);
            for (int i = 1; i < keys.Length; i++)
                if (t <= time(keys[i])) return lerp(val(keys[i - 1]), val(keys[i]), Mathf.InverseLerp(time(keys[i - 1]), time(keys[i]), t));
            return val(keys[keys.Length - 1]);
        }
    }

    public class RuntimeAnimatorController : Object { }
    public class AnimationClip : Object
    {
        public float length { get; set; } = 1;
        public WrapMode wrapMode { get; set; }
    }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    /// <summary>Keeps the parameters and the state asked for; there is no state machine.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1;
        public string currentState { get; private set; } = "";
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters.Remove(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void Play(string stateName) => currentState = stateName;
        public void Play(string stateName, int layer) => currentState = stateName;
        /// <summary>
        /// The layer and normalizedTime arguments are ignored here; Unity starts the state on that
        /// layer at that point in time.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => currentState = stateName;
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float speed = 1, time, normalizedTime, weight = 1;
        public bool enabled;
        public WrapMode wrapMode;
        public float length => clip != null ? clip.length : 0;
    }

    /// <summary>Legacy animation: remembers clips and what was played; a play "runs" for the clip length on the clock.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        float playingUntil = -1;
        public AnimationClip clip { get; set; } = new AnimationClip();
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public string lastPlayed { get; private set; }
        public bool isPlaying => playingUntil >= 0 && (wrapMode == WrapMode.Loop || Time.time < playingUntil);
        public AnimationState this[string name] => State(name);
        AnimationState State(string name)
        {
            if (name == null) return null;
            if (!states.TryGetValue(name, out AnimationState s))
                states[name] = s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : new AnimationClip { name = name } };
            return s;
        }
        public bool Play() => Play(clip != null ? clip.name : "");
        public bool Play(PlayMode mode) => Play();
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
        /// <summary>
        /// Any name gets a state and a play here, and the result is always true, whereas Unity
        /// returns false when there is no such animation; the mode is ignored.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = State(animation);
            lastPlayed = animation;
            float speed = Math.Abs(s.speed) < 1e-4f ? 1 : Math.Abs(s.speed);
            playingUntil = Time.time + s.length / speed;
            return true;
        }
        /// <summary>
        /// Both Rewind overloads do nothing here, so no state time is reset as it is in Unity.
        /// </summary>
        public void Rewind() { }
        public void Rewind(string name) { }
        public void Stop() { playingUntil = -1; }
        public void Stop(string name) { playingUntil = -1; }
        public bool IsPlaying(string name) => isPlaying && lastPlayed == name;
        public IEnumerator GetEnumerator() => states.Values.GetEnumerator();
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            internal ParticleSystem ps;
            public MinMaxGradient startColor { get => ps.startColorValue; set => ps.startColorValue = value; }
            public MinMaxCurve startSize { get => ps.startSizeValue; set => ps.startSizeValue = value; }
            public MinMaxCurve startSpeed { get => ps.startSpeedValue; set => ps.startSpeedValue = value; }
            public bool loop { get => ps.loopValue; set => ps.loopValue = value; }
            public float duration { get => ps.durationValue; set => ps.durationValue = value; }
        }
        public struct EmissionModule
        {
            internal ParticleSystem ps;
            public bool enabled { get => ps.emissionEnabled; set => ps.emissionEnabled = value; }
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float v) => new MinMaxCurve(v);
        }
        internal MinMaxGradient startColorValue = Color.white;
        internal MinMaxCurve startSizeValue = 1, startSpeedValue = 5;
        internal bool loopValue = true, emissionEnabled = true;
        internal float durationValue = 5;
        bool playing;
        public MainModule main => new MainModule { ps = this };
        public EmissionModule emission => new EmissionModule { ps = this };
        public bool isPlaying => playing;
        public int particleCount { get; private set; }
        public Color startColor { get => startColorValue.color; set => startColorValue = value; }
        public void Play() => Play(true);
        /// <summary>
        /// Play only raises a flag and ignores withChildren: no particle is emitted, and
        /// particleCount changes only through Emit and Clear, unlike Unity, where a playing system
        /// spawns particles over time.
        /// </summary>
        public void Play(bool withChildren) => playing = true;
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => playing = false;
        public void Clear() => particleCount = 0;
        public void Emit(int count) => particleCount += count;
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1;
    }
    /// <summary>Records what it was asked to play; prints nothing.</summary>
    public class AudioSource : Behaviour
    {
        float playingUntil = -1;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool loop { get; set; }
        public readonly List<AudioClip> played = new List<AudioClip>();
        public bool isPlaying => playingUntil >= 0 && (loop || Time.unscaledTime < playingUntil);
        public void Play() { played.Add(clip); playingUntil = Time.unscaledTime + (clip != null ? clip.length : 0); }
        public void PlayOneShot(AudioClip c) => played.Add(c);
        public void PlayOneShot(AudioClip c, float volumeScale) => played.Add(c);
        public void Stop() => playingUntil = -1;
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text => System.Text.Encoding.UTF8.GetString(data);
        public override string ToString() => text;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }
}
