// Stand-in for the XNA Framework 3.1 content pipeline: assets are read from plain files under
// the root folder beside the exe, names matched case-insensitively as on Windows. A texture is
// <name>.png (only its size is read), a font <name>.spritefont (the font description's Size and
// Spacing), an effect <name>.fx (the parameters and techniques that it declares).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
    }

    public class ContentManager
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public string RootDirectory { get; set; } = "";

        internal ContentManager() { }

        public T Load<T>(string assetName)
        {
            object asset;
            if (!loaded.TryGetValue(assetName, out asset))
            {
                if (typeof(T) == typeof(Texture2D))
                    asset = LoadTexture(assetName, Find(assetName, ".png"));
                else if (typeof(T) == typeof(SpriteFont))
                    asset = LoadFont(Find(assetName, ".spritefont"));
                else if (typeof(T) == typeof(Effect))
                    asset = LoadEffect(Find(assetName, ".fx"));
                else
                    throw new ContentLoadException("No loader for " + typeof(T).Name);
                loaded[assetName] = asset;
            }
            return (T)asset;
        }

        public void Unload() { loaded.Clear(); }

        /// <summary>Walks the asset's path one folder at a time, ignoring case.</summary>
        string Find(string assetName, string extension)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RootDirectory);
            string[] parts = (assetName + extension).Split('/', '\\');
            for (int i = 0; i < parts.Length && path != null; i++)
            {
                string part = parts[i];
                path = Directory.Exists(path)
                    ? Directory.EnumerateFileSystemEntries(path).FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase))
                    : null;
            }
            if (path == null || !File.Exists(path))
                throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");
            return path;
        }

        static Texture2D LoadTexture(string assetName, string file)
        {
            // Bytes 16 to 23 of a PNG file hold the IHDR width and height, big-endian; the texture
            // gets only these and no pixels, whereas XNA's Texture2D holds the image data.
            byte[] header = new byte[24];
            using (FileStream stream = File.OpenRead(file))
                stream.Read(header, 0, header.Length);
            return new Texture2D(assetName, BigEndian(header, 16), BigEndian(header, 20));
        }

        static int BigEndian(byte[] bytes, int at)
        {
            return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
        }

        static SpriteFont LoadFont(string file)
        {
            XElement asset = XDocument.Load(file).Descendants("Asset").First();
            return new SpriteFont(float.Parse(asset.Element("Size").Value, CultureInfo.InvariantCulture), float.Parse(asset.Element("Spacing").Value, CultureInfo.InvariantCulture));
        }

        static Effect LoadEffect(string file)
        {
            string source = File.ReadAllText(file);
            // Only float-family or texture declarations that start a line become parameters, so
            // Parameters[name] gives null for any other one, while XNA lists every parameter of
            // the compiled effect.
            IEnumerable<string> parameters = Regex.Matches(source, @"^(?:uniform\s+)?(?:float\w*|texture)\s+(\w+)\s*[;:=]", RegexOptions.Multiline)
                .Cast<Match>().Select(m => m.Groups[1].Value);
            List<EffectTechnique> techniques = new List<EffectTechnique>();
            foreach (string body in Regex.Split(source, @"^\s*technique\b", RegexOptions.Multiline).Skip(1))
            {
                EffectTechnique technique = new EffectTechnique();
                foreach (Match pass in Regex.Matches(body, @"\bpass\s+\w+"))
                    technique.Passes.Add(new EffectPass());
                techniques.Add(technique);
            }
            return new Effect(parameters, techniques);
        }
    }
}
