// Stand-in for UnityEngine's Resources and TextAsset (Unity can't run here): text files from the Resources folder beside the build.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        // A TextAsset for Resources/<path>.<any extension>; any other asset is a blank placeholder Object of that name.
        public static Object Load(string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*") : new string[0];
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                byte[] bytes = File.ReadAllBytes(file);
                return new TextAsset { name = Path.GetFileName(path), text = new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF') };
            }
            return new Object { name = Path.GetFileName(path) };
        }
    }
}
