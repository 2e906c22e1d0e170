// Stand-in for the Unity engine (UnityEngine), not Unity's code: game time, saved prefs, resources
// read from the Resources folder beside the program, and a sound device that prints each clip.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioClip : Object
    {
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            foreach (string found in Directory.GetFiles(folder, Path.GetFileName(file) + ".*"))
            {
                Object asset = typeof(T) == typeof(TextAsset) ? new TextAsset { text = File.ReadAllText(found) } : new AudioClip();
                asset.name = Path.GetFileNameWithoutExtension(found);
                return asset as T;
            }
            return null;
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }
}
