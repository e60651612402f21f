// Stand-in for the Unity engine (UnityEngine): sound (books only, no device), particles, textures,
// web forms, events and the UI text.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        bool playing;

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        // A looping source plays until it is stopped; a blank clip has no length otherwise.
        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            if (clip == null) return;
            playing = loop;
            Debug.Log("sound: " + clip.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (playing && clip != null) Debug.Log("sound stopped: " + clip.name);
            playing = false;
        }

        public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip.name); }
    }

    public sealed class ParticleSystem : Component
    {
        public float duration = 1;
        public bool loop;
        public bool playOnAwake = true;
        bool playing;
        float started;

        public bool isStopped { get { return !playing || (!loop && Time.time - started >= duration); } }

        public void Play() { playing = true; started = Time.time; }

        public void Stop() { playing = false; }

        internal override void Activated() { if (playOnAwake) Play(); }
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; }
    }

    public enum TextureFormat { RGB24 }

    // Reads the blank screen: every pixel black.
    public sealed class Texture2D : Object
    {
        readonly int width, height;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }

        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            byte[] row = new byte[1 + width * 3];
            for (int y = 0; y < height; y++) raw.Write(row, 0, row.Length);
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Fastest, true)) raw.WriteTo(z);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8; header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, int v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            s.Write(tail, 0, 4);
        }
    }

    public sealed class WWWForm
    {
        internal readonly Dictionary<string, byte[]> fields = new Dictionary<string, byte[]>();

        /// <summary>
        /// A repeated field name replaces the earlier value here, whereas Unity's WWWForm keeps
        /// every AddField call and sends the name once per value.
        /// </summary>
        public void AddField(string fieldName, string value) { fields[fieldName] = System.Text.Encoding.UTF8.GetBytes(value); }

        /// <summary>
        /// The file name is dropped and the bytes are stored like a plain field, unlike Unity,
        /// which sends them as a file part under that name.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { fields[fieldName] = contents; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // Invoke calls the listeners the host added.
    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        [SerializeField] string mText;

        public string text { get { return mText; } set { mText = value; } }
    }
}
