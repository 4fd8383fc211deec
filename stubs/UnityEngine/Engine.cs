// Stand-in for the Unity engine (UnityEngine): values, services, sound, animation and the attributes.
// The console is the screen and the speaker, one line an event.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color black => new Color(0, 0, 0);
        public static Color clear => new Color(0, 0, 0, 0);

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) => generator.Next(min, max);

        /// <summary>
        /// Never returns 1, unlike Unity's Random.value, which can return 1.
        /// </summary>
        public static float value => (float)generator.NextDouble();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Ints kept in one file in the user's home, written by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".partygames-prefs");

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string[] line in File.ReadAllLines(FilePath).Select(line => line.Split('\t')))
                            values[line[0]] = int.Parse(line[1]);
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        /// <summary>
        /// Values reach the file only through Save, whereas Unity also writes PlayerPrefs to disk
        /// when the application quits.
        /// </summary>
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "\t" + pair.Value));
    }

    public static class Resources
    {
        /// <summary>Loads a text file from the Resources folder beside the program, by its path without extension.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Any file found is returned as a TextAsset, so asking for another asset type gives
            // null, unlike Unity, which loads the asset as its own type.
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = path } as T;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored and no pixels are made, unlike Unity's Texture2D.
        /// </summary>
        public Texture2D(int width, int height)
        {
        }
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            // At volume 0 nothing is shown here, whereas Unity still plays the clip, silently.
            if (AudioListener.volume > 0)
                SceneManager.Show(gameObject, "sound " + clip?.name);
        }
    }

    public class AnimationState
    {
        public float speed = 1;
        internal string name;
        internal float length, time;
        internal UnityAction<float> sample;
    }

    public class Animation : Component
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        AnimationState playing;

        public AnimationState this[string name] => states.Find(state => state.name == name);

        /// <summary>
        /// Stands in for a clip of the scene: its curves and events are sampled at the normalized time
        /// (0 to 1) of each frame while it plays.
        /// </summary>
        public void AddClip(string name, float length, UnityAction<float> sample)
        {
            states.Add(new AnimationState { name = name, length = length, sample = sample });
        }

        /// <summary>Plays the first clip.</summary>
        public bool Play() => Play(states[0].name);

        public bool Play(string animation)
        {
            // An unknown name leaves playing null, and the next line throws, whereas Unity's Play
            // returns false.
            playing = this[animation];
            playing.time = 0;
            SceneManager.Show(gameObject, "plays " + animation);
            return true;
        }

        public void Stop()
        {
            playing = null;
        }

        internal void Step()
        {
            AnimationState state = playing;
            if (state == null)
                return;
            state.time += Time.deltaTime * state.speed;
            float t = Math.Min(state.time / state.length, 1);
            if (t >= 1)
                playing = null;
            state.sample(t);
        }
    }

    public class CanvasGroup : Component
    {
        float value = 1;

        public bool blocksRaycasts = true;

        public float alpha
        {
            get => value;
            set
            {
                if (value >= 1 && this.value < 1 || value <= 0 && this.value > 0)
                    SceneManager.Show(gameObject, value >= 1 ? "shown" : "hidden");
                this.value = value;
            }
        }
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("(vibrates)");
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        LinuxPlayer,
    }

    public static class Application
    {
        public static RuntimePlatform platform =>
            OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;

        public static void OpenURL(string url) => Console.WriteLine("(opens " + url + ")");
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
