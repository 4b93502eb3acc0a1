// Stand-in for Unity's math types: Vector2, Vector3, Quaternion (turns about z, as in a 2D game), Rect, Random.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return string.Format("({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        /// <summary>A critically damped spring toward target over about smoothTime seconds of Time.deltaTime.</summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            float omega = 2f / Math.Max(0.0001f, smoothTime), x = omega * Time.deltaTime;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            // Unlike Unity, no maximum speed is applied and nothing keeps the result from
            // overshooting the target.
            Vector3 change = current - target, temp = (currentVelocity + change * omega) * Time.deltaTime;
            currentVelocity = (currentVelocity - temp * omega) * decay;
            return target + (change + temp) * decay;
        }

        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    /// <summary>
    /// Only Euler angles are stored: a product adds them and a vector turns about z alone, whereas
    /// Unity composes full three-axis rotations.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity { get { return new Quaternion(); } }
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
        public static Quaternion Inverse(Quaternion q) { return Euler(-q.eulerAngles.x, -q.eulerAngles.y, -q.eulerAngles.z); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion { eulerAngles = a.eulerAngles + b.eulerAngles };
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double r = q.eulerAngles.z * Math.PI / 180.0;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>
        /// The numbers drawn for a seed differ from those of Unity's generator.
        /// </summary>
        public static void InitState(int seed) { generator = new System.Random(seed); }

        /// <summary>The int form leaves max out.</summary>
        public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }

        /// <summary>The float form takes max in.</summary>
        public static float Range(float min, float max) { return min + (max - min) * generator.Next((1 << 24) + 1) / (float)(1 << 24); }
    }
}
