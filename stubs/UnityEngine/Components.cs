// Stand-in for UnityEngine (Unity's engine, which can't be had here): cameras, animation, particles, sound, renderers and colliders, keeping state only.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = false;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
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

    public enum WrapMode { Default = 0 }

    public class AnimationClip : Object
    {
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        internal float _start;

        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }

        public float time
        {
            get { return enabled ? (Time.time - _start) * speed : 0f; }
            set { _start = Time.time - (speed == 0f ? 0f : value / speed); }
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

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            _states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode });
        }

        public void RemoveClip(string clipName) { _states.RemoveAll(s => s.name == clipName); }

        public bool Play() { return clip != null && Play(clip.name); }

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

        public IEnumerator GetEnumerator() { return _states.ToArray().GetEnumerator(); }

        internal override void OnBecameActive()
        {
            base.OnBecameActive();
            if (playAutomatically && enabled && clip != null) Play();
        }
    }

    public class Animator : Behaviour
    {
    }

    // Particles are not simulated: only the play state is kept.
    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        public bool loop = true;
        public float duration = 5f;
        bool _playing, _paused;
        float _start;

        /// <summary>
        /// Unity keeps a non-looping system playing until its last particles die, past its
        /// duration; here isPlaying turns false as soon as duration seconds have passed since Play.
        /// </summary>
        public bool isPlaying { get { return _playing && !_paused && (loop || Time.time - _start < duration); } }
        public bool isPaused { get { return _playing && _paused; } }

        public float time
        {
            // Time keeps running while paused here, since it is read from Time.time, whereas Unity
            // freezes a paused system's time; so a non-looping system paused past its duration is
            // no longer playing once resumed.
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
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        bool _playing;
        float _start;

        public bool isPlaying { get { return _playing && clip != null && (loop || Time.time - _start < clip.length); } }

        public void Play()
        {
            _playing = true;
            _start = Time.time;
        }

        public void Stop() { _playing = false; }

        public void PlayOneShot(AudioClip clip) { }

        /// <summary>
        /// Only activation is handled: going inactive leaves isPlaying as it was, whereas Unity
        /// stops an AudioSource that is disabled or whose object is deactivated.
        /// </summary>
        internal override void OnBecameActive()
        {
            base.OnBecameActive();
            if (playOnAwake && enabled && clip != null) Play();
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class LineRenderer : Renderer
    {
    }

    public class Collider : Component
    {
        [SerializeField] bool _enabled = true;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public enum RenderTextureFormat { ARGB32 = 0 }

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

        /// <summary>
        /// Unity hands back a pooled texture when a released one matches; here every call makes a
        /// new one, and ReleaseTemporary does nothing.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            return new RenderTexture(width, height, depthBuffer, format);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }
    }

    public enum TextAnchor { MiddleLeft = 3, MiddleCenter, MiddleRight }

    public struct LayerMask
    {
        // Unity's built-in layers; other names get the next free user layer, as a project's settings would list them.
        static readonly List<string> _names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>
        /// Unity gives -1 for a name the project does not define; here the first such name gets 8,
        /// the next 9, and so on, with -1 only once the list holds 32.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            int i = _names.IndexOf(layerName);
            if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
            if (_names.Count >= 32) return -1;
            _names.Add(layerName);
            return _names.Count - 1;
        }
    }
}
