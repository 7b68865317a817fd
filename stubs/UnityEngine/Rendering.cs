// Stand-in for the Unity engine's rendering types (Renderer, MeshRenderer, SkinnedMeshRenderer,
// Camera, Material, Shader, Texture, Texture2D, RenderTexture, Graphics): nothing is drawn; each
// holds what is set on it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_materials = new Material[] { new Material() };

        public bool enabled { get; set; } = true;
        /// <summary>
        /// Visible here just means enabled and active in the hierarchy. Unity's isVisible is true
        /// only while some camera actually renders the object.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// The getter hands back the held material itself. Unity's material getter instead clones
        /// the shared material for this renderer on first access, so edits here reach every holder
        /// of that material.
        /// </summary>
        public Material material { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { m_materials = new[] { value }; } }
        /// <summary>
        /// The getter returns the held array itself. Unity returns a new array of per-renderer
        /// material copies.
        /// </summary>
        public Material[] materials { get { return m_materials; } set { m_materials = value ?? new Material[0]; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public enum CameraClearFlags { Skybox = 1, Nothing = 4 }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.SceneObjects())
                    if (go.activeInHierarchy && go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public float fieldOfView { get; set; } = 60f;
        public RenderTexture targetTexture { get; set; }

        /// <summary>A plain pinhole mapping: the camera's position is the screen's centre, one unit a pixel.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // fieldOfView and distance play no part in this mapping. Unity projects through the
            // camera's perspective, so a point farther away lands nearer the centre of the screen.
            Vector3 local = transform.InverseTransformPoint(position);
            return new Vector3(local.x + Screen.width / 2f, local.y + Screen.height / 2f, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.TransformPoint(new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z));
        }
        /// <summary>
        /// Nothing is drawn here. In Unity, Render draws the camera's view into its targetTexture
        /// or onto the screen.
        /// </summary>
        public void Render() { }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, float> s_globalFloats = new Dictionary<string, float>();
        private static readonly HashSet<string> s_keywords = new HashSet<string>();

        public static void SetGlobalFloat(string name, float value) { s_globalFloats[name] = value; }
        public static void DisableKeyword(string keyword) { s_keywords.Remove(keyword); }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; foreach (var kv in source.m_values) m_values[kv.Key] = kv.Value; }

        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        private T Get<T>(string name, T def) { return m_values.TryGetValue(name, out object v) && v is T t ? t : def; }
        public void SetFloat(string name, float value) { m_values[name] = value; }
        public void SetColor(string name, Color value) { m_values[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetVector(string name, Vector4 value) { m_values[name] = value; }
        public void SetTexture(string name, Texture value) { m_values[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTextureOffset(string name, Vector2 value) { m_values[name + "_ST_offset"] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_ST_offset", Vector2.zero); }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        private Color[] m_pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width; this.height = height; this.format = format;
            m_pixels = new Color[width * height];
        }

        public TextureFormat format { get; private set; }

        /// <summary>Nothing is rendered, so the pixels read back are blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        /// <summary>
        /// Nothing happens here. Unity uploads the pixel data to the GPU at this point.
        /// </summary>
        public void Apply() { }
        /// <summary>
        /// Coordinates index the array directly, so x or y outside the texture throws or reads a
        /// pixel from another row. Unity instead clamps or repeats such coordinates according to
        /// the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return m_pixels[y * width + x]; }

        /// <summary>A PNG of the held pixels: header, one IDAT of stored (uncompressed) blocks, end.</summary>
        public byte[] EncodeToPNG()
        {
            List<byte> raw = new List<byte>();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.Add(0);
                for (int x = 0; x < width; x++) { Color32 c = GetPixel(x, y); raw.Add(c.r); raw.Add(c.g); raw.Add(c.b); raw.Add(c.a); }
            }
            using (var ms = new System.IO.MemoryStream())
            {
                ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                List<byte> ihdr = new List<byte>();
                ihdr.AddRange(BigEndian(width)); ihdr.AddRange(BigEndian(height)); ihdr.AddRange(new byte[] { 8, 6, 0, 0, 0 });
                Chunk(ms, "IHDR", ihdr.ToArray());
                using (var z = new System.IO.MemoryStream())
                {
                    using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) zs.Write(raw.ToArray(), 0, raw.Count);
                    Chunk(ms, "IDAT", z.ToArray());
                }
                Chunk(ms, "IEND", new byte[0]);
                return ms.ToArray();
            }
        }

        private static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
        private static void Chunk(System.IO.Stream s, string type, byte[] data)
        {
            s.Write(BigEndian(data.Length), 0, 4);
            byte[] head = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(head, 0, 4); s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Linq.Enumerable.Concat(head, data))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian((int)~crc), 0, 4);
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }

        /// <summary>
        /// Every call builds a new texture and nothing is pooled. Unity may hand back a texture
        /// that an earlier ReleaseTemporary returned to its pool.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public static class Graphics
    {
        /// <summary>
        /// This does nothing, so dest keeps whatever it held before. Unity draws source into dest
        /// through the material's given pass.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }
}
