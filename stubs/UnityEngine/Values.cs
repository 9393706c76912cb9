// A stand-in for the Unity engine: vectors, angles, maths, random numbers, time and input.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float f)
        {
            return new Vector3(a.x * f, a.y * f, a.z * f);
        }

        // t is clamped to 0..1.
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp(t, 0, 1);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    // Holds its Euler angles in degrees, which Transform.eulerAngles gives back.
    public struct Quaternion
    {
        internal Vector3 angles;

        public static Quaternion identity
        {
            get { return new Quaternion(); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            // Transform.eulerAngles gives these angles back as passed, so -5 stays -5, unlike
            // Unity, which reports them within 0 to 360, here 355.
            return new Quaternion { angles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public static Color red
        {
            get { return new Color { r = 1, a = 1 }; }
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)System.Math.PI / 180;

        public static float Sin(float f)
        {
            return (float)System.Math.Sin(f);
        }

        public static float Cos(float f)
        {
            return (float)System.Math.Cos(f);
        }

        public static float Atan2(float y, float x)
        {
            return (float)System.Math.Atan2(y, x);
        }

        public static float Clamp(float value, float min, float max)
        {
            return System.Math.Clamp(value, min, max);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        // Seeds the generator, so that a run can be repeated.
        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // The upper bound is left out.
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // max is never returned here, unlike Unity's float Range, which includes it.
            return min + (float)generator.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    public enum KeyCode
    {
        Space,
        LeftShift
    }

    // The host sets the axes held and the keys pressed on this frame.
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static float GetAxisRaw(string axisName)
        {
            // An axis name that is not set gives 0 here; Unity throws for one not set up in its
            // input settings.
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }
    }
}
