// Stand-in for the Unity engine's drawing and sound: state only, nothing is rendered or played.
// Texture2D writes a real PNG of its pixels; a camera renders its background colour.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Textures keep a size and a colour for each pixel, a camera's Render only sets its target's
    /// fill colour, and ReadPixels copies that single colour.
    /// </summary>
    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
    }

    public enum TextureFormat
    {
        ARGB32,
        RGB24,
    }

    public class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }

        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        public void Render()
        {
            if (targetTexture != null) targetTexture.Fill = backgroundColor;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Returns the point unchanged, where Unity maps it from screen to world through the
            // camera's projection.
            return position;
        }
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class RenderTexture : Texture
    {
        internal Color Fill;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }
        public bool enableRandomWrite { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color[] _Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            // format and mipmap are ignored: pixels are always stored as Color, and EncodeToPNG
            // always writes RGBA, even for RGB24.
            Resize(width, height);
        }

        private void Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            _Pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            _Pixels[y * width + x] = color;
        }

        // Copies the active render texture into this one at (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            Color fill = RenderTexture.active == null ? Color.black : RenderTexture.active.Fill;
            for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
            {
                for (int x = destX; x < Math.Min(width, destX + (int)source.width); x++)
                {
                    SetPixel(x, y, fill);
                }
            }
        }

        /// <summary>
        /// Pixels set by SetPixel are already what EncodeToPNG reads, so Apply does nothing here;
        /// in Unity it uploads them to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                for (int y = height - 1; y >= 0; y--)
                {
                    z.WriteByte(0);
                    for (int x = 0; x < width; x++)
                    {
                        Color c = _Pixels[y * width + x];
                        z.Write(new[] { Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a) }, 0, 4);
                    }
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray();
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // Takes the size of a PNG; its pixels are not decoded.
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24 || data[12] != 'I' || data[13] != 'H') return false;
            Resize(ReadBigEndian(data, 16), ReadBigEndian(data, 20));
            return true;
        }

        private static byte Byte(float f)
        {
            return (byte)Math.Round(Math.Max(0, Math.Min(1, f)) * 255);
        }

        private static byte[] BigEndian(int v)
        {
            return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        }

        private static int ReadBigEndian(byte[] d, int i)
        {
            return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = type.Select(ch => (byte)ch).Concat(data).ToArray();
            s.Write(BigEndian(data.Length), 0, 4);
            s.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian((int)~crc), 0, 4);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Mesh : Object
    {
        public Vector2[] uv { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
    }

    public class MeshRenderer : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public static class GUI
    {
        public static Color color { get; set; }

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        internal bool Paused;

        public void Play()
        {
            isPlaying = true;
            Paused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            Paused = false;
        }

        public void Pause()
        {
            Paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying = isPlaying || Paused;
            Paused = false;
        }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            Bools[name] = value;
        }
    }
}
