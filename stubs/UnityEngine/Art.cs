// Stand-in for the Unity engine's art assets, with no drawing: Texture, Texture2D (pixels kept,
// PNG bytes written for real and read for their size), Sprite, Material and Shader.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[][] mips;
        public int mipmapCount => mips?.Length ?? 1;
        public TextureFormat format { get; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height; this.format = format;
            int levels = 1;
            if (mipChain) for (int w = width, h = height; w > 1 || h > 1; w = Math.Max(1, w / 2), h = Math.Max(1, h / 2)) levels++;
            mips = new Color[levels][];
        }

        int W(int mip) => Math.Max(1, width >> mip);
        int H(int mip) => Math.Max(1, height >> mip);
        Color[] Level(int mip) => mips[mip] ??= new Color[W(mip) * H(mip)];

        public Color GetPixel(int x, int y) => GetPixel(x, y, 0);
        public Color GetPixel(int x, int y, int mip)
        {
            x = Mathf.Clamp(x, 0, W(mip) - 1); y = Mathf.Clamp(y, 0, H(mip) - 1);
            return Level(mip)[y * W(mip) + x];
        }
        public void SetPixel(int x, int y, Color c) => SetPixel(x, y, c, 0);
        public void SetPixel(int x, int y, Color c, int mip)
        {
            if (x < 0 || y < 0 || x >= W(mip) || y >= H(mip)) return;
            Level(mip)[y * W(mip) + x] = c;
        }
        public Color[] GetPixels() => GetPixels(0);
        public Color[] GetPixels(int mip) => (Color[])Level(mip).Clone();
        public Color[] GetPixels(int x, int y, int w, int h)
        {
            var r = new Color[w * h];
            for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = GetPixel(x + i, y + j);
            return r;
        }
        public void SetPixels(Color[] colors) => SetPixels(colors, 0);
        public void SetPixels(Color[] colors, int mip)
        {
            if (colors.Length != W(mip) * H(mip)) throw new ArgumentException("Array size must be width*height of the mip level");
            mips[mip] = (Color[])colors.Clone();
        }
        public void SetPixels(int x, int y, int w, int h, Color[] colors)
        {
            for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, colors[j * w + i]);
        }
        /// <summary>
        /// The Apply overloads do nothing here. Unlike Unity, updateMipmaps does not rebuild the
        /// lower mip levels from the top one, so they keep only what was set on them.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        /// <summary>Takes the PNG's size from its header; the pixels stay blank.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only a PNG signature is accepted. JPG data, which Unity's LoadImage also reads,
            // gives false here.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            mips = new Color[1][];
            return true;
        }

        /// <summary>A real PNG of the top level's pixels.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            var px = Level(0);
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = px[y * width + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BE(ihdr, 0, width); BE(ihdr, 4, height); ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void BE(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8]; BE(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head); s.Write(data);
            uint crc = 0xffffffff;
            foreach (var b in new ArraySegment<byte>(head, 4, 4)) crc = Crc(crc, b);
            foreach (var b in data) crc = Crc(crc, b);
            var tail = new byte[4]; BE(tail, 0, (int)~crc); s.Write(tail);
        }
        static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            return crc;
        }

    }

    public class RenderTexture : Texture
    {
        public int depth { get; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public static RenderTexture active { get; set; }
        public bool Create() => true;
        public void Release() { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
            => new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
        /// <summary>A blank placeholder sprite, as the host builds its art.</summary>
        public static Sprite Blank(string name) { var s = Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f)); s.name = name; return s; }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        /// <summary>
        /// A shader of any name is returned here, unlike Unity, which gives null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name)
        {
            lock (ids) { if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1; return id; }
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> props = new Dictionary<int, object>();
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var kv in source.props) props[kv.Key] = kv.Value; color = source.color; mainTexture = source.mainTexture; }
        /// <summary>
        /// color and mainTexture are kept apart from the named properties. So GetColor or GetFloat
        /// by a property name never sees them, whereas in Unity they are the shader's main colour
        /// and texture properties.
        /// </summary>
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public void SetFloat(string name, float value) => props[Shader.PropertyToID(name)] = value;
        public void SetFloat(int id, float value) => props[id] = value;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int id) => props.TryGetValue(id, out var v) && v is float f ? f : 0f;
        public void SetInt(string name, int value) => SetFloat(name, value);
        public Color GetColor(string name) => props.TryGetValue(Shader.PropertyToID(name), out var v) && v is Color c ? c : Color.white;
    }
}
