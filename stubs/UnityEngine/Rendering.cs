// Stand-in for the Unity engine's animation, sprite, particle and texture types (UnityEngine), which
// can't be had here. There is no renderer: these keep their values, and pixels nobody drew stay blank.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>Triggers and bools kept per hash; nothing plays them.</summary>
    public class Animator : Component
    {
        /// <summary>
        /// Animator, sprite, particle and collider values are only stored; textures keep Color
        /// pixels for ReadPixels and EncodeToPNG.
        /// </summary>
        Dictionary<int, bool> Parameters = new Dictionary<int, bool>();

        /// <summary>
        /// Unity's hash is fixed per name, but .NET string.GetHashCode may change between runs, so
        /// these hashes hold only within one process.
        /// </summary>
        public static int StringToHash(string name)
        {
            return name.GetHashCode();
        }

        public bool isInitialized { get { return gameObject.activeInHierarchy; } }

        public void SetTrigger(int id)
        {
            // A trigger here stays set until ResetTrigger, whereas Unity clears it when a
            // transition consumes it.
            Parameters[id] = true;
        }

        public void ResetTrigger(int id)
        {
            Parameters[id] = false;
        }

        public void SetBool(int id, bool value)
        {
            Parameters[id] = value;
        }

        /// <summary>Also tells whether a trigger is set.</summary>
        public bool GetBool(int id)
        {
            bool Value;
            return Parameters.TryGetValue(id, out Value) && Value;
        }

        internal override Component Clone()
        {
            Animator Copy = (Animator)base.Clone();
            Copy.Parameters = new Dictionary<int, bool>(Parameters);
            return Copy;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public float playbackSpeed = 1f;
    }

    public class ParticleSystemRenderer : Component
    {
        public float lengthScale = 1f;
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture : Object
    {
        internal Color[] Pixels;

        public int width { get; protected set; }
        public int height { get; protected set; }

        protected Texture(int width, int height)
        {
            this.width = width;
            this.height = height;
            Pixels = new Color[width * height];
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth) : base(width, height)
        {
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : base(width, height)
        {
        }

        /// <summary>Copies the rectangle of the active render texture to (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // With no active render texture this stub throws, where Unity reads from the screen.
            Texture From = RenderTexture.active;
            for (int Y = 0; Y < (int)source.height; Y++)
            {
                for (int X = 0; X < (int)source.width; X++)
                {
                    Pixels[(destY + Y) * width + destX + X] = From.Pixels[((int)source.y + Y) * From.width + (int)source.x + X];
                }
            }
        }

        public void Apply()
        {
        }

        /// <summary>An 8-bit RGB PNG of the pixels, bottom row last as in a picture.</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream Rows = new MemoryStream();
            using (ZLibStream Z = new ZLibStream(Rows, CompressionLevel.Optimal, true))
            {
                for (int Y = height - 1; Y >= 0; Y--)
                {
                    Z.WriteByte(0);
                    for (int X = 0; X < width; X++)
                    {
                        Color C = Pixels[Y * width + X];
                        Z.Write(new[] { C.r, C.g, C.b }.Select(v => (byte)(System.Math.Clamp(v, 0f, 1f) * 255 + 0.5f)).ToArray());
                    }
                }
            }
            MemoryStream Png = new MemoryStream();
            Png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            WriteChunk(Png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
            WriteChunk(Png, "IDAT", Rows.ToArray());
            WriteChunk(Png, "IEND", new byte[0]);
            return Png.ToArray();
        }

        static byte[] BigEndian(int value)
        {
            return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] TypeAndData = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint Crc = 0xFFFFFFFF;
            foreach (byte B in TypeAndData)
            {
                Crc ^= B;
                for (int K = 0; K < 8; K++)
                {
                    Crc = (Crc & 1) != 0 ? 0xEDB88320 ^ (Crc >> 1) : Crc >> 1;
                }
            }
            png.Write(BigEndian(data.Length));
            png.Write(TypeAndData);
            png.Write(BigEndian((int)~Crc));
        }
    }

    public class Collider2D : Component
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public static class Physics2D
    {
        /// <summary>
        /// An active circle collider on a layer in the mask whose circle (radius times the larger
        /// lossy scale) meets the given one, else null.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            // Only circle colliders are tested, without a collider offset, and the first hit in
            // World order is returned; Unity tests every 2D collider shape.
            foreach (GameObject Go in Engine.World.Where(go => go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0))
            {
                CircleCollider2D Circle = Go.GetComponent<CircleCollider2D>();
                if (Circle == null)
                {
                    continue;
                }
                Vector3 Centre = Go.transform.position;
                Vector3 Scale = Go.transform.lossyScale;
                float Reach = radius + Circle.radius * System.Math.Max(System.Math.Abs(Scale.x), System.Math.Abs(Scale.y));
                float Dx = Centre.x - point.x, Dy = Centre.y - point.y;
                if (Dx * Dx + Dy * Dy <= Reach * Reach)
                {
                    return Circle;
                }
            }
            return null;
        }
    }
}
