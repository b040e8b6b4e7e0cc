// Plain stand-in of the Unity engine's application, assets and rendering components: no pixels are rendered, textures are PNG files.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class Application
    {
        static string persistentData = Path.Combine(Directory.GetCurrentDirectory(), "persistentData");

        /// <summary>A writable folder: persistentData in the current directory unless the host sets another.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(persistentData);
                return persistentData;
            }
            // Unity's persistentDataPath has no setter; here the host may set it, and the getter
            // creates the folder on each read.
            set { persistentData = value; }
        }

        /// <summary>The folder holding Resources: where the program runs.</summary>
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        /// <summary>No OS opens it here: logged.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        /// <summary>The renderer is not rebuilt: writes a blank PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename)
        {
            Png.Write(filename, Screen.width, Screen.height);
        }

        public static void Quit()
        {
            Player.Broadcast("OnApplicationQuit");
            Player.quit = true;
        }

        /// <summary>No scenes exist here: logged.</summary>
        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel " + name);
        }

        /// <summary>
        /// Only logged, while Unity adds the named scene's objects to the open scene.
        /// </summary>
        public static void LoadLevelAdditive(string name)
        {
            Debug.Log("LoadLevelAdditive " + name);
        }
    }

    public static class Resources
    {
        /// <summary>Reads dataPath/Resources/path.png as a Texture2D; null when missing.</summary>
        public static Object Load(string path)
        {
            // Only PNG files are found, and only as Texture2D, while Unity loads any asset type
            // from its Resources folders.
            return Png.Read(Path.Combine(Application.dataPath, "Resources", path + ".png"));
        }

        public static Object GetBuiltinResource(Type type, string path)
        {
            // Whatever type is asked for, this gives a new empty Font named by the path, while
            // Unity returns its built-in asset of that type.
            return new Font { name = path };
        }

        /// <summary>
        /// Does nothing here, while Unity unloads the assets nothing references.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    /// <summary>Loads a file:// URL's texture as a download: done from the next frame on; its texture read before then throws, and Dispose before then aborts it.</summary>
    public class WWW : IDisposable
    {
        readonly string file;
        readonly int startFrame = Player.frame;
        bool aborted;

        public WWW(string url)
        {
            file = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
        }

        bool isDone
        {
            get { return !aborted && Player.frame > startFrame; }
        }

        public Texture2D texture
        {
            get
            {
                if (!isDone)
                {
                    throw new InvalidOperationException("WWW is not ready downloading yet");
                }
                return Png.Read(file);
            }
        }

        public void Dispose()
        {
            aborted = !isDone;
        }
    }

    /// <summary>Blank PNG files: written with the size asked, read back for their name and size.</summary>
    static class Png
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        internal static Texture2D Read(string file)
        {
            if (!File.Exists(file))
            {
                return null;
            }
            byte[] data = File.ReadAllBytes(file);
            return new Texture2D(BigEndian(data, 16), BigEndian(data, 20)) { name = Path.GetFileNameWithoutExtension(file) };
        }

        internal static void Write(string file, int width, int height)
        {
            byte[] header = new byte[13];
            Put(header, 0, width);
            Put(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest))
            {
                z.Write(new byte[(1 + width * 3) * height]);
            }
            using (FileStream output = File.Create(file))
            {
                output.Write(Signature);
                Chunk(output, "IHDR", header);
                Chunk(output, "IDAT", pixels.ToArray());
                Chunk(output, "IEND", new byte[0]);
            }
        }

        static void Chunk(Stream output, string type, byte[] data)
        {
            byte[] chunk = new byte[data.Length + 12];
            Put(chunk, 0, data.Length);
            for (int i = 0; i < 4; i++)
            {
                chunk[4 + i] = (byte)type[i];
            }
            data.CopyTo(chunk, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < chunk.Length - 4; i++)
            {
                crc ^= chunk[i];
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            Put(chunk, chunk.Length - 4, (int)~crc);
            output.Write(chunk);
        }

        static void Put(byte[] buffer, int at, int value)
        {
            buffer[at] = (byte)(value >> 24);
            buffer[at + 1] = (byte)(value >> 16);
            buffer[at + 2] = (byte)(value >> 8);
            buffer[at + 3] = (byte)value;
        }

        static int BigEndian(byte[] buffer, int at)
        {
            return (buffer[at] << 24) | (buffer[at + 1] << 16) | (buffer[at + 2] << 8) | buffer[at + 3];
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Holds only its size and no pixels, unlike Unity's Texture2D.
        /// </summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public float volume = 1;

        /// <summary>No speaker here: logged.</summary>
        public void Play()
        {
            Debug.Log("Play " + (clip != null ? clip.name : "nothing"));
        }
    }

    public class Material : Object
    {
        public int renderQueue = 2000;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        internal Renderer owner;

        internal Material Copy(Renderer newOwner)
        {
            Material copy = new Material { renderQueue = renderQueue, owner = newOwner };
            foreach (KeyValuePair<string, Color> color in colors)
            {
                copy.colors[color.Key] = color.Value;
            }
            return copy;
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            return colors.TryGetValue(propertyName, out Color color) ? color : new Color(0, 0, 0, 0);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] list = new Material[0];

        /// <summary>Reading gives this renderer its own copies of its materials, so a change does not reach other renderers.</summary>
        public Material[] materials
        {
            get
            {
                list = Array.ConvertAll(list, m => m == null || m.owner == this ? m : m.Copy(this));
                return (Material[])list.Clone();
            }
            set { list = (Material[])value.Clone(); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public float startLifetime = 5;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// No particles are simulated: Play and Stop only set isPlaying, and Clear does nothing,
        /// whereas Unity emits and removes particles.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Clear()
        {
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }
}
