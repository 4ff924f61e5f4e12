// Part of the stand-in for the Unity engine (a plain stand-in, not a rebuild): textures, sprites
// and text assets. Texture2D holds a real RGBA32 pixel buffer (row 0 = bottom row, as in Unity),
// reads raw data in its format, copies from the screen (which here is blank: opaque black), and
// writes and reads real PNG files (Unity's ImageConversion.EncodeToPNG / LoadImage, here as
// instance methods).
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
    }

    public class Texture2D : Texture
    {
        byte[] px;                 // RGBA32, 4 bytes a pixel, bottom row first
        readonly bool mipChain;    // only counts towards the size LoadRawTextureData expects
        internal int applyCount;   // how many times Apply was called

        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            if (width < 0 || height < 0) throw new ArgumentException("Texture dimensions must not be negative.");
            format = textureFormat;
            this.mipChain = mipChain;
            this.width = width; this.height = height;
            px = new byte[width * height * 4];
            for (int i = 0; i < px.Length; i += 4) Put(i, 0, 0, 0, 0);
        }

        static int BytesPerPixel(TextureFormat f) => f == TextureFormat.Alpha8 ? 1 : f == TextureFormat.RGB24 ? 3 : 4;

        // Stores a pixel as the texture's format can hold it: no alpha in RGB24, only alpha in Alpha8.
        void Put(int i, byte r, byte g, byte b, byte a)
        {
            if (format == TextureFormat.RGB24) a = 255;
            else if (format == TextureFormat.Alpha8) r = g = b = 255;
            px[i] = r; px[i + 1] = g; px[i + 2] = b; px[i + 3] = a;
        }

        public void LoadRawTextureData(byte[] data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            int bpp = BytesPerPixel(format);
            long need = 0;
            if (width > 0 && height > 0)
                for (int w = width, h = height; ; w = Math.Max(1, w / 2), h = Math.Max(1, h / 2))
                {
                    need += (long)w * h * bpp;
                    if (!mipChain || (w == 1 && h == 1)) break;
                }
            if (data.Length < need) throw new UnityException("LoadRawTextureData: not enough data provided (will result in overread).");
            for (int i = 0, s = 0; i < px.Length; i += 4, s += bpp)
            {
                switch (format)
                {
                    case TextureFormat.Alpha8: Put(i, 255, 255, 255, data[s]); break;
                    case TextureFormat.RGB24: Put(i, data[s], data[s + 1], data[s + 2], 255); break;
                    case TextureFormat.ARGB32: Put(i, data[s + 1], data[s + 2], data[s + 3], data[s]); break;
                    default: Put(i, data[s], data[s + 1], data[s + 2], data[s + 3]); break;
                }
            }
        }

        /// <summary>
        /// Only counts calls in applyCount. The pixels read back are already current, and nothing
        /// is uploaded to a GPU as in Unity.
        /// </summary>
        public void Apply() { applyCount++; }

        public Color32[] GetPixels32()
        {
            var c = new Color32[width * height];
            for (int i = 0; i < c.Length; i++) c[i] = new Color32(px[4 * i], px[4 * i + 1], px[4 * i + 2], px[4 * i + 3]);
            return c;
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors == null) throw new ArgumentNullException(nameof(colors));
            if (colors.Length < width * height) throw new ArgumentException("SetPixels32 called with invalid number of pixels in the array.");
            for (int i = 0; i < width * height; i++) Put(4 * i, colors[i].r, colors[i].g, colors[i].b, colors[i].a);
        }

        // Coordinates outside the texture clamp or repeat by wrapMode, as in Unity.
        public Color GetPixel(int x, int y)
        {
            if (width == 0 || height == 0) return Color.clear;
            if (wrapMode == TextureWrapMode.Clamp) { x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1); }
            else { x = ((x % width) + width) % width; y = ((y % height) + height) % height; }
            int i = (y * width + x) * 4;
            return new Color32(px[i], px[i + 1], px[i + 2], px[i + 3]);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            Color32 c = color;
            Put((y * width + x) * 4, c.r, c.g, c.b, c.a);
        }

        // The stand-in's screen is blank, so every pixel read from it is opaque black. Parts of the
        // rect outside the screen or the texture are skipped.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int sx = (int)source.x, sy = (int)source.y, sw = (int)source.width, sh = (int)source.height;
            for (int j = 0; j < sh; j++)
                for (int i = 0; i < sw; i++)
                {
                    int x = sx + i, y = sy + j, dx = destX + i, dy = destY + j;
                    if (x < 0 || y < 0 || x >= Screen.width || y >= Screen.height) continue;
                    if (dx < 0 || dy < 0 || dx >= width || dy >= height) continue;
                    Put((dy * width + dx) * 4, 0, 0, 0, 255);
                }
        }

        // ---- PNG ----
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        static readonly uint[] CrcTable = MakeCrcTable();

        static uint[] MakeCrcTable()
        {
            var t = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                t[n] = c;
            }
            return t;
        }

        static uint Crc(byte[] d, int off, int len)
        {
            uint c = 0xFFFFFFFFu;
            for (int i = off; i < off + len; i++) c = CrcTable[(c ^ d[i]) & 0xFF] ^ (c >> 8);
            return c ^ 0xFFFFFFFFu;
        }

        static int ReadBE(byte[] d, int p) => (d[p] << 24) | (d[p + 1] << 16) | (d[p + 2] << 8) | d[p + 3];
        static void WriteBE(byte[] d, int p, uint v) { d[p] = (byte)(v >> 24); d[p + 1] = (byte)(v >> 16); d[p + 2] = (byte)(v >> 8); d[p + 3] = (byte)v; }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            var c = new byte[data.Length + 12];
            WriteBE(c, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, c, 4);
            Buffer.BlockCopy(data, 0, c, 8, data.Length);
            WriteBE(c, 8 + data.Length, Crc(c, 4, data.Length + 4));
            s.Write(c, 0, c.Length);
        }

        // 8-bit RGB (for RGB24) or RGBA, top row first, every row with filter 0.
        public byte[] EncodeToPNG()
        {
            bool rgb = format == TextureFormat.RGB24;
            int ch = rgb ? 3 : 4, stride = width * ch;
            var raw = new byte[(stride + 1) * height];
            for (int row = 0; row < height; row++)
            {
                int s = (height - 1 - row) * width * 4, d = row * (stride + 1) + 1;
                for (int i = 0; i < width; i++, s += 4, d += ch)
                    for (int k = 0; k < ch; k++) raw[d + k] = px[s + k];
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
            var ihdr = new byte[13];
            WriteBE(ihdr, 0, (uint)width); WriteBE(ihdr, 4, (uint)height);
            ihdr[8] = 8; ihdr[9] = (byte)(rgb ? 2 : 6);
            var png = new MemoryStream();
            png.Write(Signature, 0, 8);
            WriteChunk(png, "IHDR", ihdr);
            WriteChunk(png, "IDAT", z.ToArray());
            WriteChunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        // Reads a non-interlaced PNG of any colour type (8 or 16 bits, 1-4 bits for grey and
        // palette); the texture takes the image's size and becomes RGBA32. False on bad data,
        // leaving the texture as it was.
        public bool LoadImage(byte[] data)
        {
            // JPEG data, which Unity's LoadImage also accepts, gives false here, since only the
            // PNG signature is recognised.
            byte[] rgba = DecodePng(data, out int w, out int h);
            if (rgba == null) return false;
            format = TextureFormat.RGBA32;
            width = w; height = h;
            px = new byte[w * h * 4];
            for (int y = 0; y < h; y++) Buffer.BlockCopy(rgba, (h - 1 - y) * w * 4, px, y * w * 4, w * 4);
            return true;
        }

        static byte[] DecodePng(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 8 || !d.AsSpan(0, 8).SequenceEqual(Signature)) return null;
            int depth = 0, type = -1, interlace = 0;
            byte[] pal = null, trns = null;
            var idat = new MemoryStream();
            for (int p = 8; ;)
            {
                if (p + 12 > d.Length) return null;
                int len = ReadBE(d, p);
                if (len < 0 || p + 12L + len > d.Length || Crc(d, p + 4, len + 4) != (uint)ReadBE(d, p + 8 + len)) return null;
                string t = Encoding.ASCII.GetString(d, p + 4, 4);
                int s = p + 8;
                if (t == "IHDR" && len >= 13) { w = ReadBE(d, s); h = ReadBE(d, s + 4); depth = d[s + 8]; type = d[s + 9]; interlace = d[s + 12]; }
                else if (t == "PLTE") pal = d.AsSpan(s, len).ToArray();
                else if (t == "tRNS") trns = d.AsSpan(s, len).ToArray();
                else if (t == "IDAT") idat.Write(d, s, len);
                else if (t == "IEND") break;
                p += 12 + len;
            }
            int ch = type switch { 0 => 1, 2 => 3, 3 => 1, 4 => 2, 6 => 4, _ => 0 };
            bool depthOk = depth == 8 || (depth == 16 && type != 3) || ((type == 0 || type == 3) && (depth == 1 || depth == 2 || depth == 4));
            if (ch == 0 || !depthOk || interlace != 0 || w <= 0 || h <= 0 || (long)w * h > (1 << 26) || (type == 3 && pal == null)) return null;

            int bitsPP = ch * depth, stride = (int)(((long)w * bitsPP + 7) / 8), bpp = Math.Max(1, bitsPP / 8);
            byte[] raw;
            try
            {
                idat.Position = 0;
                var o = new MemoryStream();
                using (var zs = new ZLibStream(idat, CompressionMode.Decompress)) zs.CopyTo(o);
                raw = o.ToArray();
            }
            catch (InvalidDataException) { return null; }
            if (raw.Length < (long)(stride + 1) * h) return null;

            for (int y = 0; y < h; y++)
            {
                int f = raw[y * (stride + 1)], o = y * (stride + 1) + 1, up = o - (stride + 1);
                if (f > 4) return null;
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= bpp ? raw[o + i - bpp] : 0, b = y > 0 ? raw[up + i] : 0, c = y > 0 && i >= bpp ? raw[up + i - bpp] : 0;
                    int add = f switch { 1 => a, 2 => b, 3 => (a + b) >> 1, 4 => Paeth(a, b, c), _ => 0 };
                    raw[o + i] = (byte)(raw[o + i] + add);
                }
            }

            int max = (1 << depth) - 1;
            var rgba = new byte[w * h * 4];
            for (int y = 0; y < h; y++)
            {
                int o = y * (stride + 1) + 1;
                int S(int k) => depth == 8 ? raw[o + k] : depth == 16 ? raw[o + 2 * k]
                    : (raw[o + k * depth / 8] >> (8 - depth - k * depth % 8)) & max;
                for (int x = 0; x < w; x++)
                {
                    int k = x * ch, q = (y * w + x) * 4, r, g, b, a = 255;
                    switch (type)
                    {
                        case 0: r = g = b = depth < 8 ? S(k) * 255 / max : S(k); break;
                        case 4: r = g = b = S(k); a = S(k + 1); break;
                        case 3:
                            int n = S(k);
                            if (3 * n + 2 >= pal.Length) return null;
                            r = pal[3 * n]; g = pal[3 * n + 1]; b = pal[3 * n + 2];
                            if (trns != null && n < trns.Length) a = trns[n];
                            break;
                        default: r = S(k); g = S(k + 1); b = S(k + 2); if (type == 6) a = S(k + 3); break;
                    }
                    rgba[q] = (byte)r; rgba[q + 1] = (byte)g; rgba[q + 2] = (byte)b; rgba[q + 3] = (byte)a;
                }
            }
            return rgba;
        }

        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>The pivot in pixels from the rect's bottom-left corner (Create takes it normalized).</summary>
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if (texture is null) throw new ArgumentNullException(nameof(texture));
            if (rect.x < 0 || rect.y < 0 || rect.xMax > texture.width || rect.yMax > texture.height)
                throw new ArgumentException($"Could not create sprite ({rect.x}, {rect.y}, {rect.width}, {rect.height}) from a texture of size ({texture.width}, {texture.height}).");
            return new Sprite
            {
                texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit, name = texture.name,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
            };
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        string decoded;

        public TextAsset(string text) { decoded = text ?? ""; data = Encoding.UTF8.GetBytes(decoded); }
        public TextAsset(byte[] bytes) { data = bytes ?? Array.Empty<byte>(); }

        public string text => decoded ??= Decode(data);
        public byte[] bytes => (byte[])data.Clone();

        // UTF-8 without a leading byte order mark.
        internal static string Decode(byte[] b)
        {
            if (b == null) return "";
            string s = Encoding.UTF8.GetString(b);
            return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
        }
    }
}
