using System;
using System.IO;

namespace IXVEVO.UnifiedLogin.Storage
{
    /// <summary>
    /// The program's one store: a folder under LocalApplicationData, a text file a key. A key that
    /// was never written reads as an empty string.
    /// </summary>
    public class CommonStore
    {
        public static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IXVEVO", "UnifiedLogin");

        public bool IsSocialShareFeatureToggleEnabled
        {
            get => Read(nameof(IsSocialShareFeatureToggleEnabled)) == bool.TrueString;
            set => Write(nameof(IsSocialShareFeatureToggleEnabled), value.ToString());
        }

        public bool IsSocialPlatformEnabled
        {
            get => Read(nameof(IsSocialPlatformEnabled)) == bool.TrueString;
            set => Write(nameof(IsSocialPlatformEnabled), value.ToString());
        }

        public static string Read(string key)
        {
            string path = Path.Combine(Folder, key + ".txt");
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        public static void Write(string key, string value)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, key + ".txt"), value ?? string.Empty);
        }
    }
}
