// Stand-in for the Unity engine's animation, audio, rendering, saved prefs, input, application and
// yield types (Unity is not here). No sound plays and nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string lastTrigger;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name) => lastTrigger = name;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
        }
    }

    // The sounds are art that is not here: each load is a blank clip named after its path.
    public static class Resources
    {
        /// <summary>
        /// This never returns null: Unity's Resources.Load returns null when no asset is at the
        /// path, but here every path gives a new clip.
        /// </summary>
        public static Object Load(string path) => new AudioClip { name = path };
    }

    public class SpriteRenderer : Component
    {
        public string sortingLayerName = "Default";
    }

    // Kept in the file at path, or in memory while no path is set.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static string path
        {
            get => file;
            set
            {
                file = value;
                values.Clear();
                if (File.Exists(file))
                    foreach (var line in File.ReadAllLines(file).Select(l => l.Split('=')))
                        values[line[0]] = int.Parse(line[1]);
            }
        }

        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            // Every change is written to the file at once, whereas Unity keeps prefs in memory
            // until PlayerPrefs.Save or quit.
            if (file != null) File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
        }

        public static void DeleteAll() => values.Clear();
    }

    public enum KeyCode
    {
        Space,
        Escape,
        Keypad4,
        Keypad5,
        Keypad6,
        Keypad7,
        Keypad8,
        Keypad9
    }

    public enum TouchPhase
    {
        Began,
        Moved
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // Reads what the host queued for the coming frame.
    public static class Input
    {
        static readonly List<KeyCode> keys = new List<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount => touches.Count;

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static Touch GetTouch(int index) => touches[index];

        public static void Press(KeyCode key) => keys.Add(key);

        public static void AddTouch(TouchPhase phase, Vector2 position) => touches.Add(new Touch { phase = phase, position = position });

        internal static void Clear()
        {
            keys.Clear();
            touches.Clear();
        }
    }

    public static class Application
    {
        public static bool quitRequested;

        /// <summary>
        /// This only sets the flag that Program and Game.Run check, whereas Unity closes the
        /// player.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitUntil
    {
        public readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }
}
