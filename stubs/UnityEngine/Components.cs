// Stand-in for the Unity engine: camera, animation, audio, renderers and blank assets.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public int depth;

        // The first enabled camera on an active scene object tagged "MainCamera".
        public static Camera main =>
            Engine.objects.Where(g => !g.isAsset && !g.destroyed && g.activeInHierarchy && g.tag == "MainCamera")
                .SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

        public float aspect => Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 screen)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = (2f * screen.x / Screen.width - 1f) * tan * aspect;
            float y = (2f * screen.y / Screen.height - 1f) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (Mathf.Abs(p.z) < 1e-6f) p.z = 1e-6f;
            return new Vector3((p.x / (p.z * tan * aspect) + 1f) * 0.5f * Screen.width,
                               (p.y / (p.z * tan) + 1f) * 0.5f * Screen.height, p.z);
        }
    }

    // Plays nothing: remembers which clip was asked for last.
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public string LastPlayed { get; private set; }
        public bool isPlaying => LastPlayed != null;

        public bool Play() => Play(clip != null ? clip.name : null);
        public bool Play(string animation) { LastPlayed = animation; return animation != null; }
        public void CrossFade(string animation) => LastPlayed = animation;
        public void CrossFade(string animation, float fadeLength) => LastPlayed = animation;
        public void Stop() => LastPlayed = null;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        [field: NonSerialized] public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; Engine.Print("music: " + ClipName(clip)); }
        public void Stop() { isPlaying = false; Engine.Print("music: stopped"); }
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) => Engine.Print("sound: " + ClipName(c));

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) =>
            Engine.Print("sound: " + ClipName(clip));

        static string ClipName(AudioClip c) => c == null ? "(none)" : c.name;
    }

    public class Renderer : Component
    {
        bool _enabled = true;
        public bool enabled { get => _enabled; set => _enabled = value; }
        public Material material;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        public float startWidth = 1f;
        public float endWidth = 1f;
    }

    // Blank assets: only a name.
    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(string name) { this.name = name; }
        public float length;
    }

    public class AnimationClip : Object
    {
        public AnimationClip() { }
        public AnimationClip(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        public Texture() { }
        public Texture(string name) { this.name = name; }
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(string name) : base(name) { }
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
    }
}
