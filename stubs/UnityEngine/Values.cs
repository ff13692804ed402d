// Stand-in for the Unity engine's value types and Random (UnityEngine), which can't be had here:
// only the members that the game calls, written from those calls.
namespace UnityEngine
{
    /// <summary>
    /// Vectors, colours, rects and masks are plain fields with the arithmetic the game uses, and
    /// Random draws from one System.Random.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }

        public static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    /// <summary>The stand-in turns nothing, so only the identity is needed.</summary>
    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>A bit per layer; converts to and from int.</summary>
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public static class Random
    {
        static System.Random Generator = new System.Random();

        public static void InitState(int seed)
        {
            // The same seed gives a different sequence from Unity's generator.
            Generator = new System.Random(seed);
        }

        /// <summary>Whole numbers from min up to max, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return Generator.Next(min, max);
        }

        /// <summary>
        /// Unity's value can reach 1.0; NextDouble stays below 1.
        /// </summary>
        public static float value { get { return (float)Generator.NextDouble(); } }

        public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
        {
            float H = (hueMin + value * (hueMax - hueMin)) * 6f % 6f;
            float S = saturationMin + value * (saturationMax - saturationMin);
            float V = valueMin + value * (valueMax - valueMin);
            float C = V * S;
            float X = C * (1 - System.Math.Abs(H % 2f - 1));
            float M = V - C;
            float[] Rgb = H < 1 ? new[] { C, X, 0f } : H < 2 ? new[] { X, C, 0f } : H < 3 ? new[] { 0f, C, X }
                : H < 4 ? new[] { 0f, X, C } : H < 5 ? new[] { X, 0f, C } : new[] { C, 0f, X };
            return new Color(Rgb[0] + M, Rgb[1] + M, Rgb[2] + M);
        }
    }
}
