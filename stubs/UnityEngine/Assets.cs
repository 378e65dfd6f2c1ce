// Stand-in for Unity's assets and downloads: Texture2D, Sprite, TextAsset, Font, WWW.
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's texture, sprite, text, font and download types without decoding any image:
    /// a texture keeps the raw file bytes and a size read from the PNG or JPEG header, and WWW does
    /// its whole fetch in the constructor.
    /// </summary>
    public enum TextureFormat { RGB24 = 3 }
    public enum FilterMode { Bilinear }

    public sealed class Texture2D : Object
    {
        byte[] data;

        /// <summary>
        /// The format and mipChain arguments are ignored and no pixel storage is made, whereas
        /// Unity allocates the pixels from them.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { this.width = width; this.height = height; }

        public int width { get; private set; }
        public int height { get; private set; }
        public FilterMode filterMode { get; set; }

        // Keeps a PNG or JPEG as it is; the size comes from its header. Other data is refused.
        public bool LoadImage(byte[] bytes)
        {
            int w = 0, h = 0;
            if (bytes == null || bytes.Length < 24) return false;
            if (bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G') { w = Be(bytes, 16, 4); h = Be(bytes, 20, 4); }
            else if (bytes[0] == 0xFF && bytes[1] == 0xD8)
            {
                for (int i = 2; i + 9 < bytes.Length && bytes[i] == 0xFF; i += 2 + Be(bytes, i + 2, 2))
                {
                    int m = bytes[i + 1];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) { h = Be(bytes, i + 5, 2); w = Be(bytes, i + 7, 2); break; }
                }
            }
            if (w <= 0 || h <= 0) return false;
            data = bytes;
            width = w;
            height = h;
            return true;
        }

        // Nothing is drawn in this stand-in, so what is read from the screen is black.
        public void ReadPixels(Rect source, int destX, int destY) { data = null; }

        static int Be(byte[] b, int at, int n) { int v = 0; for (int i = 0; i < n; i++) v = v << 8 | b[at + i]; return v; }

        // The loaded PNG, else a black PNG of the texture's size.
        public byte[] EncodeToPNG()
        {
            // A loaded JPEG is not kept here, so it also comes out as a black PNG, whereas Unity
            // encodes the decoded pixels of whatever was loaded.
            if (data != null && data[0] == 0x89) return data;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 3], 0, 1 + width * 3);
            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            Chunk(png, "IHDR", new byte[] { (byte)(width >> 24), (byte)(width >> 16), (byte)(width >> 8), (byte)width,
                (byte)(height >> 24), (byte)(height >> 16), (byte)(height >> 8), (byte)height, 8, 2, 0, 0, 0 });
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] body)
        {
            var b = new byte[body.Length + 12];
            b[0] = (byte)(body.Length >> 24); b[1] = (byte)(body.Length >> 16); b[2] = (byte)(body.Length >> 8); b[3] = (byte)body.Length;
            Encoding.ASCII.GetBytes(type).CopyTo(b, 4);
            body.CopyTo(b, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < b.Length - 4; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            crc = ~crc;
            for (int i = 0; i < 4; i++) b[b.Length - 4 + i] = (byte)(crc >> (24 - 8 * i));
            s.Write(b, 0, b.Length);
        }
    }

    public sealed class Sprite : Object
    {
        Sprite() { }

        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are dropped; only the texture is kept, while Unity's Sprite keeps
            // both.
            return new Sprite { texture = texture, name = texture ? texture.name : "" };
        }
    }

    public sealed class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public sealed class Font : Object { }

    // Fetched at once when made, so isDone is always true. In a coroutine it is a nested IEnumerator
    // that is resumed each frame while it is not done.
    public class WWW : IEnumerator
    {
        static readonly HttpClient http = new HttpClient();

        public WWW(string url)
        {
            try
            {
                var u = new Uri(url);
                if (u.IsFile) bytes = File.ReadAllBytes(u.LocalPath);
                else if (u.Scheme != "http" || !u.IsLoopback) error = "Cannot connect to destination host (only file:// and loopback http:// are served)";
                else if (Application.internetReachability == NetworkReachability.NotReachable) error = "Cannot resolve destination host";
                else
                {
                    var r = http.GetAsync(u).GetAwaiter().GetResult();
                    if (!r.IsSuccessStatusCode) error = "HTTP/1.1 " + (int)r.StatusCode + " " + r.ReasonPhrase;
                    bytes = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                }
            }
            catch (Exception e) { error = e.Message; }
        }

        public bool isDone { get { return true; } }
        public string error { get; }
        public byte[] bytes { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return !isDone; }
        public void Reset() { }

        public void LoadImageIntoTexture(Texture2D texture) { if (bytes != null) texture.LoadImage(bytes); }
    }
}

// The cross-promo code has a using directive for this namespace but calls nothing in it.
namespace UnityEngine.Networking
{
    internal class UnityWebRequest { }
}
