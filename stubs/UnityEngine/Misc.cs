// Stand-in for Unity's services: Time, Input, Application, JsonUtility, Debug, WaitForSeconds,
// WaitForSecondsRealtime, Camera, and the parts that draw or play nothing here (Sprite,
// SpriteRenderer, Animator, AudioListener, QualitySettings).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float time;
        internal static float unscaledTime;
        public static float fixedDeltaTime = 0.02f;
        internal static float levelLoadTime;
        internal static bool inFixedStep;
        /// <summary>
        /// Outside a fixed step every frame lasts fixedDeltaTime × timeScale (0.02 s by default),
        /// unlike Unity, which measures the last frame.
        /// </summary>
        public static float deltaTime => inFixedStep ? fixedDeltaTime : fixedDeltaTime * timeScale;
        public static float timeSinceLevelLoad => time - levelLoadTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { Space, F, LeftShift, Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>Host: the key is down during the next frame.</summary>
        public static void Press(KeyCode key) => down.Add(key);
        internal static void EndFrame() => down.Clear();
    }

    public static class Application
    {
        /// <summary>
        /// This is a settable field pointing at a fixed folder in the user profile, unlike Unity's
        /// read-only property.
        /// </summary>
        public static string persistentDataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".granny");
        public static void Quit() => Engine.Stop();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json)
        {
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new ArgumentException(e.Message, e); }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
        /// <summary>
        /// Nothing is drawn here, unlike Unity, which shows the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Material material = new Material();
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetFloat(string name, float value) => floats[name] = value;
        /// <summary>There is no controller, so no state carries a tag.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    public struct AnimatorStateInfo
    {
        /// <summary>
        /// This always returns false here, unlike Unity, which compares the tag of the current
        /// state.
        /// </summary>
        public bool IsTag(string tag) => false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class QualitySettings
    {
        public static readonly string[] names = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static int level = 5;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = Math.Clamp(index, 0, names.Length - 1);
    }

    /// <summary>An orthographic camera over a 1920 x 1080 screen.</summary>
    public class Camera : Behaviour
    {
        public const float pixelWidth = 1920, pixelHeight = 1080;
        public float orthographicSize = 5;
        public static Camera main => Engine.All().FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();

        public float worldHeight => 2 * orthographicSize;
        public float worldWidth => worldHeight * pixelWidth / pixelHeight;

        /// <summary>
        /// p.z is ignored and the result lies at z 0, unlike Unity, which takes p.z as the distance
        /// from the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            new Vector3(transform.position.x + (p.x / pixelWidth - 0.5f) * worldWidth, transform.position.y + (p.y / pixelHeight - 0.5f) * worldHeight, 0);
        public Vector3 WorldToScreenPoint(Vector3 p) =>
            new Vector3(((p.x - transform.position.x) / worldWidth + 0.5f) * pixelWidth, ((p.y - transform.position.y) / worldHeight + 0.5f) * pixelHeight, 0);
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(p), Vector3.forward);
    }
}
