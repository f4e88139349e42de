// Stand-in for the Unity engine's renderer and speaker: nothing is drawn or heard. Cameras,
// renderers, materials (SetColor keeps the colour) and animators (Play keeps the state) hold their
// values; a Texture2D holds the screen's blank pixels and encodes a real PNG; AudioSource prints
// the clip it plays or stops.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Camera : Behaviour { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color32> colors = new Dictionary<string, Color32>();
        public void SetColor(string property, Color32 color) { colors[property] = color; }
        public Color32 GetColor(string property) => colors.TryGetValue(property, out Color32 c) ? c : default;
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
    }

    public class Animator : Component
    {
        public string state;

        public void Play(string stateName) { state = stateName; }

        /// <summary>
        /// Ignores its arguments and leaves the state as it was; Unity switches to the given state.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime) { }

        /// <summary>
        /// The hash is string.GetHashCode of the name, not Animator.StringToHash of the state's
        /// path as in Unity.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            new AnimatorStateInfo { fullPathHash = state?.GetHashCode() ?? 0 };
    }

    public static class DynamicGI
    {
        public static void UpdateEnvironment() { }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        /// <summary>
        /// Both start at 0 here; a new AudioSource in Unity has volume and pitch 1.
        /// </summary>
        public float volume, pitch;
        public bool loop, isPlaying;

        public void Play()
        {
            // Stays true until Stop; Unity sets isPlaying to false when a clip ends.
            isPlaying = true;
            Debug.Log("Sound: " + clip?.name);
        }

        public void Stop()
        {
            if (isPlaying) Debug.Log("Sound stopped: " + clip?.name);
            isPlaying = false;
        }
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Object
    {
        readonly int width, height;
        readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        /// <summary>Nothing is rendered, so the screen's pixels are blank, as the texture already is.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new MemoryStream();
            header.Write(BigEndian(width));
            header.Write(BigEndian(height));
            header.Write(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Fastest, true))
                for (int row = 0; row < height; row++)
                {
                    z.WriteByte(0);
                    z.Write(pixels, row * width * 3, width * 3);
                }
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian(data.Length));
            s.Write(body);
            s.Write(BigEndian((int)~crc));
        }
    }
}
