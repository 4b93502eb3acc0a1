// Stand-in for Unity's built-in components: 2D physics bodies and colliders (no contact detection: the host reports
// contacts), sprites, audio, animation clips and textures. There is no renderer or speaker: sounds print a line.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Moved by Host each fixed step while it is not kinematic.</summary>
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public sealed class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public sealed class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { Debug.Log("[sound] " + gameObject.name + " plays " + (clip ? clip.name : "nothing")); }
        public void Pause() { Debug.Log("[sound] " + gameObject.name + " paused"); }
    }

    /// <summary>
    /// Plays clips that the host gives it (a name, a length and the method its end event calls); the end event is sent
    /// as a message once the clip has run its length in scaled time.
    /// </summary>
    public class AnimationClipPlayer : Behaviour
    {
        readonly Dictionary<string, (float length, string endEvent)> clips = new Dictionary<string, (float, string)>();
        internal string playing;
        float end;

        public void AddClip(string name, float length, string endEvent) { clips[name] = (length, endEvent); }

        public void Play(string name)
        {
            if (!clips.ContainsKey(name))
            {
                Debug.LogError("No clip " + name + " on " + gameObject.name);
                return;
            }
            playing = name;
            end = Time.time + clips[name].length;
        }

        internal void Step()
        {
            if (playing == null || Time.time < end - 1e-4f)
                return;
            string endEvent = clips[playing].endEvent;
            playing = null;
            SendMessage(endEvent, null, SendMessageOptions.RequireReceiver);
        }
    }

    public sealed class Animation : AnimationClipPlayer { }

    public sealed class Animator : AnimationClipPlayer { }

    public enum TextureFormat { RGB24 = 3 }

    /// <summary>An RGB image; with no renderer the screen it reads is blank.</summary>
    public sealed class Texture2D : Object
    {
        readonly int width, height;
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        public void ReadPixels(Rect source, int destX, int destY) { System.Array.Clear(pixels); }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var rows = new MemoryStream();
            using (var zlib = new ZLibStream(rows, CompressionLevel.Optimal, true))
                for (int y = 0; y < height; y++)
                {
                    zlib.WriteByte(0);
                    zlib.Write(pixels, y * width * 3, width * 3);
                }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", rows.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = type.Select(ch => (byte)ch).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
            }
            s.Write(BigEndian(data.Length));
            s.Write(body);
            s.Write(BigEndian((int)~crc));
        }
    }
}
