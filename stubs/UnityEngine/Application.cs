// Stand-in for Unity's Application: data folder from GAME_DATA_DIR, version, Quit (ends the run), OpenURL (prints the address).
using System;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage { English = 10, Korean = 23 }

    public static class Application
    {
        static string dataDir;

        /// <summary>GAME_DATA_DIR, or ./save; created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataDir == null)
                {
                    string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    dataDir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "save" : dir);
                    Directory.CreateDirectory(dataDir);
                }
                return dataDir;
            }
        }
        public static string version { get { return "1.0.0"; } }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Ends the run after the current frame (EngineLoop.quitRequested).</summary>
        public static void Quit() { EngineLoop.Quit(); }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }
}
