// Stand-in for the XNA Framework 3.1 graphics types: a renderer that draws nothing. SpriteBatch
// records each Draw and DrawString of a frame in call order, and the last finished frame is
// printed for the `screen` input line. Effects, render states and vertex buffers keep the values
// set on them.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color
    {
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }
        public byte A { get; private set; }

        Color(byte r, byte g, byte b) : this() { R = r; G = g; B = b; A = 255; }

        public Color(Vector4 color) : this()
        {
            R = Channel(color.X); G = Channel(color.Y); B = Channel(color.Z); A = Channel(color.W);
        }

        static byte Channel(float value)
        {
            return (byte)Math.Round(Math.Max(0f, Math.Min(1f, value)) * 255);
        }

        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color WhiteSmoke { get { return new Color(245, 245, 245); } }
        public static Color LightBlue { get { return new Color(173, 216, 230); } }
        public static Color Gray { get { return new Color(128, 128, 128); } }
        public static Color DarkGray { get { return new Color(169, 169, 169); } }
        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color Red { get { return new Color(255, 0, 0); } }

        /// <summary>
        /// Gives R,G,B,A, such as 255,0,0,255 for Red, unlike XNA, whose format is {R:255 G:0 B:0
        /// A:255}.
        /// </summary>
        public override string ToString() { return R + "," + G + "," + B + "," + A; }
    }

    [Flags]
    public enum ClearOptions { Target = 1, DepthBuffer = 2, Stencil = 4 }
    public enum SpriteBlendMode { AlphaBlend }
    public enum SpriteSortMode { Deferred, Immediate, Texture, BackToFront }
    public enum SaveStateMode { None, SaveState }
    public enum SpriteEffects { None }
    public enum Blend { Zero, One }
    public enum BlendFunction { Add }
    public enum PrimitiveType { TriangleList }
    public enum BufferUsage { WriteOnly }

    public struct Viewport
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }
    }

    public class RenderState
    {
        public bool DepthBufferEnable { get; set; }
        public bool DepthBufferWriteEnable { get; set; }
        public bool AlphaBlendEnable { get; set; }
        public bool SeparateAlphaBlendEnabled { get; set; }
        public Blend SourceBlend { get; set; }
        public Blend DestinationBlend { get; set; }
        public Blend AlphaSourceBlend { get; set; }
        public Blend AlphaDestinationBlend { get; set; }
        public BlendFunction AlphaBlendOperation { get; set; }
    }

    public class GraphicsDevice
    {
        public Viewport Viewport { get; } = new Viewport { Width = 1280, Height = 720 };
        public RenderState RenderState { get; } = new RenderState();
        public VertexDeclaration VertexDeclaration { get; set; }
        public VertexStream[] Vertices { get; } = { new VertexStream() };

        public void Clear(Color color) { }
        public void Clear(ClearOptions options, Color color, float depth, int stencil) { }
        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount) { }
    }

    public class VertexStream
    {
        VertexBuffer source;

        public void SetSource(VertexBuffer vertexBuffer, int offsetInBytes, int vertexStride) { source = vertexBuffer; }
    }

    public struct VertexElement { }

    public struct VertexPositionTexture
    {
        readonly Vector3 position;
        readonly Vector2 textureCoordinate;

        public VertexPositionTexture(Vector3 position, Vector2 textureCoordinate)
        {
            this.position = position;
            this.textureCoordinate = textureCoordinate;
        }

        public static readonly VertexElement[] VertexElements = new VertexElement[2];
        public const int SizeInBytes = 20;
    }

    public class VertexDeclaration
    {
        public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements) { }

        public void Dispose() { }
    }

    public class VertexBuffer
    {
        Array data;

        public VertexBuffer(GraphicsDevice graphicsDevice, Type vertexType, int elementCount, BufferUsage usage) { }

        public void SetData<T>(T[] data) { this.data = data; }

        public void Dispose() { }
    }

    public class RenderTarget2D : IDisposable
    {
        public void Dispose() { }
    }

    public class Texture2D
    {
        public string Name { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }

        internal Texture2D(string name, int width, int height) { Name = name; Width = width; Height = height; }
    }

    /// <summary>Measures text from the font description's Size and Spacing: each character is
    /// half the size wide plus the spacing, and a line is the size high.</summary>
    public class SpriteFont
    {
        readonly float size, spacing;

        internal SpriteFont(float size, float spacing) { this.size = size; this.spacing = spacing; }

        public Vector2 MeasureString(string text)
        {
            // A newline counts as one more character and adds no height, and every glyph is the
            // same width, unlike XNA, which starts a new line at each newline and uses each
            // glyph's own width; size 20, spacing 1 and "abc" give 33 by 20.
            return new Vector2(text.Length * (size / 2 + spacing), size);
        }
    }

    public class EffectParameter
    {
        object value;

        public void SetValue(Matrix value) { this.value = value; }
        public void SetValue(Vector2 value) { this.value = value; }
        public void SetValue(Vector4 value) { this.value = value; }
        public void SetValue(Texture2D value) { this.value = value; }
    }

    public class EffectParameterCollection
    {
        readonly Dictionary<string, EffectParameter> parameters = new Dictionary<string, EffectParameter>();

        internal EffectParameterCollection(IEnumerable<string> names)
        {
            foreach (string name in names)
                parameters[name] = new EffectParameter();
        }

        /// <summary>Null for a name the effect does not declare.</summary>
        public EffectParameter this[string name]
        {
            get { EffectParameter p; return parameters.TryGetValue(name, out p) ? p : null; }
        }
    }

    public class EffectPass
    {
        public void Begin() { }
        public void End() { }
    }

    public class EffectTechnique
    {
        public List<EffectPass> Passes { get; } = new List<EffectPass>();
    }

    public class Effect
    {
        public EffectParameterCollection Parameters { get; private set; }
        public List<EffectTechnique> Techniques { get; private set; }
        public EffectTechnique CurrentTechnique { get; set; }

        internal Effect(IEnumerable<string> parameters, List<EffectTechnique> techniques)
        {
            Parameters = new EffectParameterCollection(parameters);
            Techniques = techniques;
            CurrentTechnique = techniques.Count > 0 ? techniques[0] : null;
        }

        public void CommitChanges() { }
        public void Begin(SaveStateMode saveStateMode) { }
        public void End() { }
    }

    public class SpriteBatch
    {
        static readonly object gate = new object();
        static List<string> drawing = new List<string>();
        static List<string> lastFrame = new List<string>();
        static long frameNumber;

        public SpriteBatch(GraphicsDevice graphicsDevice) { }

        public void Dispose() { }

        internal static void BeginFrame() { lock (gate) drawing = new List<string>(); }

        internal static void EndFrame()
        {
            lock (gate)
            {
                lastFrame = drawing;
                frameNumber++;
            }
        }

        /// <summary>The last finished frame: "frame N", one line per draw, then "end".</summary>
        internal static List<string> LastFrame()
        {
            lock (gate)
            {
                List<string> lines = new List<string> { "frame " + frameNumber };
                lines.AddRange(lastFrame);
                lines.Add("end");
                return lines;
            }
        }

        static void Record(string line) { lock (gate) drawing.Add(line); }

        static string Box(Rectangle r) { return r.X + "," + r.Y + "," + r.Width + "," + r.Height; }

        static void RecordDraw(Texture2D texture, Rectangle destination, Rectangle? source, Color color)
        {
            Record("draw " + texture.Name + " dest " + Box(destination) + " src " + (source.HasValue ? Box(source.Value) : "-") + " color " + color);
        }

        static void RecordDraw(Texture2D texture, Vector2 position, Rectangle? source, Color color, Vector2 scale)
        {
            Rectangle area = source ?? new Rectangle(0, 0, texture.Width, texture.Height);
            // The position is truncated and the box scaled from the source, or from the whole
            // texture; a 64 by 64 texture at 10.7, 5.2 with scale 0.5 records dest 10,5,32,32,
            // while XNA draws at the fractional position.
            RecordDraw(texture, new Rectangle((int)position.X, (int)position.Y, (int)(area.Width * scale.X), (int)(area.Height * scale.Y)), source, color);
        }

        /// <summary>
        /// Begin and End keep no state, so draws outside a Begin/End pair are still recorded and
        /// sort modes are ignored, where XNA throws on such a Draw and reorders for BackToFront or
        /// Texture.
        /// </summary>
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode) { }
        public void End() { }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            RecordDraw(texture, destinationRectangle, null, color);
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color)
        {
            RecordDraw(texture, destinationRectangle, sourceRectangle, color);
        }

        /// <summary>
        /// Rotation, origin, effects and layer depth are dropped here, so the record is the
        /// unrotated box, while XNA rotates the sprite about the origin.
        /// </summary>
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects, float layerDepth)
        {
            RecordDraw(texture, destinationRectangle, sourceRectangle, color);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            RecordDraw(texture, position, sourceRectangle, color, new Vector2(scale, scale));
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            RecordDraw(texture, position, sourceRectangle, color, scale);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            Record("text " + (int)position.X + "," + (int)position.Y + " color " + color + " \"" + text + "\"");
        }

        /// <summary>
        /// Scale, rotation and origin are ignored here, unlike XNA, which applies them to the text.
        /// </summary>
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            DrawString(spriteFont, text, position, color);
        }
    }
}
