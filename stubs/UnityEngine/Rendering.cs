// Stand-in for the Unity engine: Camera, sprites, textures, renderers and audio (blank placeholders, no output).
using System.Linq;

namespace UnityEngine
{
    /// <summary>Orthographic camera mapping world units to the 1280x720 screen.</summary>
    public class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;
        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main => EngineHost.all_objects().Where(g => g.CompareTag("MainCamera") && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = Screen.height / 2f / m_OrthographicSize;
            return new Vector3((p.x - c.x) * h + Screen.width / 2f, (p.y - c.y) * h + Screen.height / 2f, p.z - c.z);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }

    /// <summary>Art is a blank placeholder: a sprite is only a named asset.</summary>
    public class Sprite : Object { }

    /// <summary>Draws a sprite in the world (nothing is drawn here).</summary>
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Placeholder clip (a named asset).</summary>
    public class AudioClip : Object { }
    /// <summary>Keeps play state only; nothing is heard or printed.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute, loop;
        bool playing;
        public bool isPlaying => playing && enabled;
        public void Play() => playing = true;
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }
}
