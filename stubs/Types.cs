// Stand-in for the Unity engine: maths, time, input, the application and saved preferences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    /// <summary>
    /// Has no x, y, z or w here, unlike Unity's Quaternion, so a rotation is carried but holds no
    /// value.
    /// </summary>
    public struct Quaternion
    {
    }

    public static class Mathf
    {
        public static float Log10(float f) => (float)Math.Log10(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>
    /// Only these six keys exist here, unlike Unity's full KeyCode list, so any other key name
    /// fails to parse.
    /// </summary>
    public enum KeyCode
    {
        Return,
        Space,
        Escape,
        Joystick1Button0,
        Joystick1Button1,
        Joystick1Button7
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        public static bool quitCalled { get; set; }

        /// <summary>
        /// Here Quit only sets quitCalled, a flag Unity lacks, while Unity's Quit ends the running
        /// player.
        /// </summary>
        public static void Quit()
        {
            quitCalled = true;
        }
    }

    /// <summary>
    /// Kept in a file in the working folder, so the best score survives a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key) => Prefs.TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : 0;
        public static float GetFloat(string key) => Prefs.TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        static void Set(string key, string value)
        {
            Prefs[key] = value;
            // Every change rewrites the file at once, whereas Unity saves preferences on quit or
            // on PlayerPrefs.Save.
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "=" + p.Value));
        }
    }
}
