// Stand-in for the Unity engine: Camera, sprites, textures, renderers and audio (blank placeholders, no output).
using System.Linq;

namespace UnityEngine
{
    /// <summary>Orthographic camera mapping world units to the 1280x720 screen.</summary>
    public class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] bool m_Orthographic = true;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
        public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
        public float aspect => (float)Screen.width / Screen.height;
        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main => EngineHost.all_objects().Where(g => g.CompareTag("MainCamera") && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = Screen.height / 2f / m_OrthographicSize;
            return new Vector3((p.x - c.x) * h + Screen.width / 2f, (p.y - c.y) * h + Screen.height / 2f, p.z - c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            float h = Screen.height / 2f / m_OrthographicSize;
            return new Vector3((s.x - Screen.width / 2f) / h + c.x, (s.y - Screen.height / 2f) / h + c.y, s.z + c.z);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot };
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Placeholder clip; only its length is kept.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }
    /// <summary>Keeps play state only; nothing is heard or printed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool mute, loop;
        bool playing;
        float started;
        public bool isPlaying => playing && enabled && (loop || clip == null || Time.unscaledTime - started < clip.length);
        public void Play() { playing = true; started = Time.unscaledTime; }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }
}
