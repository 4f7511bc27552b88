// Stand-in for the Unity engine: rendering, animation, audio and UI components as plain data, and
// Application, Screen, QualitySettings and the event-system interfaces.
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        readonly System.Collections.Generic.Dictionary<string, float> floats = new System.Collections.Generic.Dictionary<string, float>();
        public void SetFloat(string property, float value) { floats[property] = value; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; bools.TryGetValue(name, out v); return v; }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        float playingUntil = -1f;
        public float volume = 1f;
        /// <summary>The clip played last, for the host to read.</summary>
        public AudioClip lastClip;
        public bool isPlaying { get { return Time.time < playingUntil; } }
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastClip = clip;
            playingUntil = Time.time + clip.length;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout = -2;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1, antiAliasing, shadowCascades;
        public static float shadowDistance;
        public static int GetQualityLevel() { return 0; }
    }

    public class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
