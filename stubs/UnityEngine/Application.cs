// Stand-in for the Unity engine's Application, Resources and the assets they hand out. Scenes are
// not built here: a level load only swaps the objects, as Unity does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        /// <summary>
        /// This machine's network state; a test may set it.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } =
            NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        /// <summary>
        /// Destroys every GameObject not kept with DontDestroyOnLoad and sends OnLevelWasLoaded to
        /// those left. There are no build indices here, so the level index sent is 0.
        /// </summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            foreach (GameObject gameObject in GameObject.scene.ToArray())
            {
                if (!gameObject.keep)
                    Object.Destroy(gameObject);
            }
            foreach (GameObject gameObject in GameObject.scene.ToArray())
                gameObject.SendMessage("OnLevelWasLoaded", 0);
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// Stand-in only, for Unity's asset database: the host puts in a prefab it built. A prefab is
        /// an asset, not part of the scene, so a level load leaves it.
        /// </summary>
        public static void Add(string path, GameObject prefab)
        {
            prefabs[path] = prefab;
            GameObject.scene.Remove(prefab);
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        /// <summary>
        /// A prefab put in with Add, else a file Resources/&lt;path&gt;.* beside the program as an
        /// AudioClip (sound files) or a TextAsset; else null.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            GameObject prefab;
            Object asset = null;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (prefabs.TryGetValue(path, out prefab))
                asset = prefab;
            else if (Directory.Exists(folder))
            {
                string file = Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault();
                if (file != null && new[] { ".wav", ".ogg", ".mp3" }.Contains(Path.GetExtension(file)))
                    asset = new AudioClip { name = Path.GetFileNameWithoutExtension(file) };
                else if (file != null)
                    asset = new TextAsset { name = Path.GetFileNameWithoutExtension(file), text = File.ReadAllText(file) };
            }
            return type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
    }
}
