// Stand-in for the Unity engine: camera, animation, audio, renderers and blank assets.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The first enabled camera on an active scene object tagged "MainCamera".
        public static Camera main =>
            GameObject.Live.Where(g => g.tag == "MainCamera").SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled);

        public float aspect => Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 screen)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = (2f * screen.x / Screen.width - 1f) * tan * aspect;
            float y = (2f * screen.y / Screen.height - 1f) * tan;
            // The ray starts at the camera's position and its direction is not normalized here.
            // Unity starts the ray on the camera's near clip plane.
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }

    // Plays nothing.
    public class Animation : Behaviour
    {
        public void CrossFade(string animation) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        /// <summary>
        /// Only prints the clip name. Unity's AudioSource.Play actually starts playback.
        /// </summary>
        public void Play() => Engine.Print("music: " + ClipName(clip));
        public void Stop() => Engine.Print("music: stopped");

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) =>
            Engine.Print("sound: " + ClipName(clip));

        static string ClipName(AudioClip c) => c == null ? "(none)" : c.name;
    }

    public class Renderer : Component
    {
        bool _enabled = true;
        public bool enabled { get => _enabled; set => _enabled = value; }
    }

    public class TrailRenderer : Renderer { }

    // Blank assets: only a name.
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(string name) : base(name) { }
    }

    public class Font : Object
    {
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
