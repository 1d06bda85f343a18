// Stands in for Unity's presentation types (animation, audio, renderers, materials, textures, sprites, text assets, canvas): nothing is drawn or played, set values read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public float length { get; set; }   // settable here so the host can give placeholder clips a length
    }

    public sealed class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float speed { get; set; } = 1f;
    }

    // A clip "plays" for its length in scaled time; a zero-length clip plays until the next frame.
    public sealed class Animation : Behaviour, IEnumerable
    {
        Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
        bool mPlaying; float mEnd; int mFrame;
        public AnimationClip clip { get; set; }
        public bool isPlaying => mPlaying && (Engine.frame == mFrame || Time.time < mEnd);
        public AnimationState this[string name]
        {
            get
            {
                // An unknown name creates and keeps a new state here, while Unity's indexer
                // returns null for it.
                if (!mStates.TryGetValue(name, out AnimationState s)) mStates[name] = s = new AnimationState { name = name, clip = clip != null && clip.name == name ? clip : null };
                return s;
            }
        }
        public void AddClip(AnimationClip clip, string newName) { mStates[newName] = new AnimationState { name = newName, clip = clip }; }
        public AnimationClip GetClip(string name) => mStates.TryGetValue(name, out AnimationState s) ? s.clip : null;
        public bool Play() => clip != null && Run(clip);
        /// <summary>
        /// Returns true even when no clip goes by that name, where Unity returns false.
        /// </summary>
        public bool Play(string animation) => Run(this[animation].clip);
        /// <summary>
        /// Playback ends after the clip's length whatever the state's speed or wrap mode, unlike
        /// Unity, where speed and looping change it.
        /// </summary>
        bool Run(AnimationClip c) { mPlaying = true; mFrame = Engine.frame; mEnd = Time.time + (c != null ? c.length : 0f); return true; }
        public void Stop() { mPlaying = false; }
        public IEnumerator GetEnumerator() => new List<AnimationState>(mStates.Values).GetEnumerator();
    }

    public class Animator : Behaviour
    {
        Dictionary<int, object> mParams = new Dictionary<int, object>();
        public float speed { get; set; } = 1f;
        public static int StringToHash(string name) { unchecked { int h = (int)2166136261; foreach (char c in name) h = (h ^ c) * 16777619; return h; } }
        public void SetBool(int id, bool value) { mParams[id] = value; }
        public bool GetBool(int id) => mParams.TryGetValue(id, out object v) && v is bool b && b;
        public void SetInteger(int id, int value) { mParams[id] = value; }
        public int GetInteger(int id) => mParams.TryGetValue(id, out object v) && v is int i ? i : 0;
        /// <summary>
        /// No state machine runs here, so the named state is never entered as it would be in Unity.
        /// </summary>
        public void Play(string stateName) { }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; set; }   // settable here for placeholder clips
    }

    public sealed class AudioSource : Behaviour
    {
        bool mPlaying; float mEnd; int mFrame;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying => mPlaying && (loop || Engine.frame == mFrame || Time.time < mEnd);
        public void Play() { mPlaying = true; mFrame = Engine.frame; mEnd = Time.time + (clip != null ? clip.length : 0f); }
        public void Stop() { mPlaying = false; }
        /// <summary>
        /// Nothing plays, and isPlaying is unchanged.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Material source) { name = source.name; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Renderer : Component
    {
        Material mInstance; Renderer mOwner;
        public Material sharedMaterial { get; set; }
        // Like Unity, the first read of material gives this renderer its own copy.
        public Material material
        {
            get { if (mInstance == null || !ReferenceEquals(mOwner, this)) { mInstance = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); mOwner = this; } return mInstance; }
            set { sharedMaterial = value; mInstance = null; }
        }
        /// <summary>
        /// A box the size of the transform's scale around its position, where Unity's bounds come
        /// from the rendered mesh.
        /// </summary>
        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class SkinnedMeshRenderer : Renderer { }
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public override Bounds bounds => sprite == null ? new Bounds(transform.position, Vector3.zero)
            : new Bounds(transform.position, Vector3.Scale(new Vector3(sprite.rect.width / 100f, sprite.rect.height / 100f, 0.2f), transform.lossyScale));
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        /// <summary>
        /// Always a black image of this size, since no pixels are kept, while Unity encodes the
        /// texture's pixels.
        /// </summary>
        public byte[] EncodeToPNG() => BlankPng(width, height);

        // A valid PNG of the given size, all black (RGB, 8 bit).
        internal static byte[] BlankPng(int w, int h)
        {
            w = Math.Max(w, 1); h = Math.Max(h, 1);
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) { byte[] row = new byte[1 + 3 * w]; for (int y = 0; y < h; y++) zs.Write(row, 0, row.Length); }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13]; Be(ihdr, 0, w); Be(ihdr, 4, h); ihdr[8] = 8; ihdr[9] = 2;
            Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        internal static void PngSize(byte[] b, ref int w, ref int h)
        {
            if (b.Length < 24 || b[0] != 137 || b[1] != 80) return;
            w = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19]; h = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
        }
        static void Be(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8]; Be(head, 0, data.Length); Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4]; Be(tail, 0, (int)~crc);
            s.Write(head, 0, 8); s.Write(data, 0, data.Length); s.Write(tail, 0, 4);
        }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture active { get; set; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; } = new Rect(0, 0, 100, 100);
        /// <summary>
        /// The pivot is ignored here, unlike Unity.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public class TextAsset : Object
    {
        byte[] mBytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { mBytes = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { mBytes = bytes; }
        public string text => new UTF8Encoding(false).GetString(mBytes).TrimStart('\uFEFF');
    }

    public sealed class TextMesh : Component
    {
        public string text { get; set; }
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public sealed class CanvasRenderer : Component
    {
        public void SetColor(Color color) { }   // nothing is drawn here
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }
    }
}
