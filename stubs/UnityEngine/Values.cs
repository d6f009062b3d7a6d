// Stand-in for the Unity engine, not the engine: the value types and maths that the scripts call.
namespace UnityEngine {
    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
            Vector3 delta = target - current;
            float distance = (float)System.Math.Sqrt(delta.x * delta.x + delta.y * delta.y + delta.z * delta.z);
            return distance <= maxDistanceDelta ? target : current + delta * (maxDistanceDelta / distance);
        }

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion {
        /// <summary>
        /// identity is the all-zero default struct here, unlike Unity, whose identity has w equal
        /// to 1.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Bounds {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) {
            this.center = center;
            this.size = size;
        }

        public Vector3 min => center - size * 0.5f;
        public Vector3 max => center + size * 0.5f;
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf {
        public static float Abs(float f) => System.Math.Abs(f);
        public static float Clamp01(float value) => System.Math.Clamp(value, 0f, 1f);
    }

    public static class Random {
        static System.Random random = new System.Random();

        public static void InitState(int seed) {
            random = new System.Random(seed);
        }

        // The int form leaves max out.
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        /// <summary>
        /// The float form never returns max, unlike Unity's, which includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}
