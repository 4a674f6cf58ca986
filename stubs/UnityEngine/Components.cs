// Stand-in for UnityEngine (Unity's engine, which can't be had here): cameras, animation, particles, sound, renderers and colliders, keeping state only.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public bool orthographic = false;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture;

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop._objects)
                {
                    if (!go._activeInHierarchy || go.tag != "MainCamera") continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }

        public float aspect { get { Rect p = pixelRect; return p.height == 0f ? 1f : p.width / p.height; } }

        // Half extents of the view at distance z (camera space).
        Vector2 HalfSize(float z)
        {
            float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p)
        {
            Rect r = pixelRect;
            return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 v)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 half = HalfSize(v.z);
            Vector3 local = new Vector3((v.x * 2f - 1f) * half.x, (v.y * 2f - 1f) * half.y, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Vector2 half = HalfSize(local.z);
            return new Vector3(half.x == 0f ? 0.5f : (local.x / half.x + 1f) * 0.5f, half.y == 0f ? 0.5f : (local.y / half.y + 1f) * 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        internal float _start;

        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        public float time
        {
            get { return enabled ? (Time.time - _start) * speed : 0f; }
            set { _start = Time.time - (speed == 0f ? 0f : value / speed); }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        internal bool Running
        {
            get { return enabled && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time < length); }
        }
    }

    // Plays nothing: a played state runs for its clip's length (forever when looping).
    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        readonly List<AnimationState> _states = new List<AnimationState>();

        public AnimationState this[string name] { get { return _states.Find(s => s.name == name); } }

        public int GetClipCount() { return _states.Count; }

        public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            _states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode });
        }

        public void RemoveClip(string clipName) { _states.RemoveAll(s => s.name == clipName); }

        public bool isPlaying { get { return _states.Exists(s => s.Running); } }

        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.Running; }

        public bool Play() { return clip != null && Play(clip.name); }

        public bool Play(PlayMode mode) { return Play(); }

        public bool Play(string animation, PlayMode mode) { return Play(animation); }

        public bool Play(string animation)
        {
            if (this[animation] == null && clip != null && clip.name == animation) AddClip(clip, animation);
            AnimationState state = this[animation];
            if (state == null) return false;
            foreach (AnimationState s in _states) s.enabled = false;
            state.enabled = true;
            state.time = 0f;
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }

        public void CrossFade(string animation, float fadeLength) { Play(animation); }

        public void Stop() { foreach (AnimationState s in _states) s.enabled = false; }

        public void Stop(string name) { AnimationState s = this[name]; if (s != null) s.enabled = false; }

        public void Rewind() { foreach (AnimationState s in _states) s.time = 0f; }

        public void Sample() { }

        public IEnumerator GetEnumerator() { return _states.ToArray().GetEnumerator(); }

        internal override void OnBecameActive()
        {
            base.OnBecameActive();
            if (playAutomatically && enabled && clip != null) Play();
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
    }

    // Particles are not simulated: only the play state is kept.
    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        public bool loop = true;
        public float duration = 5f;
        bool _playing, _paused;
        float _start;

        public bool isPlaying { get { return _playing && !_paused && (loop || Time.time - _start < duration); } }
        public bool isPaused { get { return _playing && _paused; } }
        public bool isStopped { get { return !isPlaying && !isPaused; } }

        public float time
        {
            get { return _playing ? Time.time - _start : 0f; }
            set { _start = Time.time - value; }
        }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (!ps._paused || !ps._playing) ps._start = Time.time;
                ps._playing = true;
                ps._paused = false;
            }
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren)) if (ps._playing) ps._paused = true;
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren)) ps._playing = ps._paused = false;
        }

        public void Clear() { }

        public void Clear(bool withChildren) { }

        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        internal override void OnBecameActive()
        {
            base.OnBecameActive();
            if (playOnAwake) Play(false);
        }
    }

    // No sound: a played clip counts as playing for its length (forever when looping).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        bool _playing;
        float _start;

        public bool isPlaying { get { return _playing && clip != null && (loop || Time.time - _start < clip.length); } }

        public float time { get { return _playing ? Time.time - _start : 0f; } set { _start = Time.time - value; } }

        public void Play()
        {
            _playing = true;
            _start = Time.time;
        }

        public void Play(ulong delay) { Play(); }

        public void Stop() { _playing = false; }

        public void Pause() { _playing = false; }

        public void PlayOneShot(AudioClip clip) { }

        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        internal override void OnBecameActive()
        {
            base.OnBecameActive();
            if (playOnAwake && enabled && clip != null) Play();
        }
    }

    public class Renderer : Component
    {
        [SerializeField] bool _enabled = true;
        Material _material;

        public Material sharedMaterial;
        public int sortingOrder;
        public string sortingLayerName = "Default";

        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        public bool isVisible { get { return false; } }

        public Material material
        {
            get
            {
                if (_material == null) _material = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
                return _material;
            }
            set { _material = value; }
        }
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> _positions = new List<Vector3>();

        public bool useWorldSpace = true;
        public float startWidth = 1f;
        public float endWidth = 1f;
        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public int positionCount
        {
            get { return _positions.Count; }
            set
            {
                while (_positions.Count < value) _positions.Add(Vector3.zero);
                if (_positions.Count > value) _positions.RemoveRange(value, _positions.Count - value);
            }
        }

        public void SetVertexCount(int count) { positionCount = count; }

        public void SetPosition(int index, Vector3 position) { _positions[index] = position; }

        public Vector3 GetPosition(int index) { return _positions[index]; }

        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }

        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class Collider : Component
    {
        [SerializeField] bool _enabled = true;

        public bool isTrigger;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int anisoLevel { get; set; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            return new RenderTexture(width, height, depthBuffer, format);
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default); }

        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public struct LayerMask
    {
        // Unity's built-in layers; other names get the next free user layer, as a project's settings would list them.
        static readonly List<string> _names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        public int value;

        public static int NameToLayer(string layerName)
        {
            int i = _names.IndexOf(layerName);
            if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
            if (_names.Count >= 32) return -1;
            _names.Add(layerName);
            return _names.Count - 1;
        }

        public static string LayerToName(int layer) { return layer >= 0 && layer < _names.Count ? _names[layer] : ""; }

        public static implicit operator int(LayerMask mask) { return mask.value; }

        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
    }
}
