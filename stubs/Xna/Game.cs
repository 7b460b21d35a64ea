// Stand-in for the XNA Framework 3.1 Game host: a fixed 60-updates-a-second loop in real time
// with no window. Each frame takes the standard-input lines (Input.PadLines), runs the Guide's
// callbacks, then calls Update and Draw; Draw's sprites are recorded for the `screen` line.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

[assembly: InternalsVisibleTo("Sudoku.Tests")]

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        public TimeSpan ElapsedGameTime { get; private set; }

        internal GameTime(TimeSpan elapsedGameTime) { ElapsedGameTime = elapsedGameTime; }
    }

    public class GameComponent
    {
        public GameComponent(Game game) { }

        public virtual void Update(GameTime gameTime) { }
    }

    public class GameComponentCollection : List<GameComponent> { }

    public class Game : IDisposable
    {
        static readonly TimeSpan FrameTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);

        internal GraphicsDeviceManager graphicsDeviceManager;
        bool exiting;

        public ContentManager Content { get; } = new ContentManager();
        public GameComponentCollection Components { get; } = new GameComponentCollection();
        public GraphicsDevice GraphicsDevice { get { return graphicsDeviceManager.GraphicsDevice; } }
        /// <summary>
        /// Always true here; XNA's IsActive is false while the game window lacks focus.
        /// </summary>
        public bool IsActive { get { return true; } }

        public void Run()
        {
            Initialize();
            Stopwatch clock = Stopwatch.StartNew();
            GameTime gameTime = new GameTime(FrameTime);
            for (long frame = 1; !exiting; frame++)
            {
                PadLines.Take();
                Guide.RunCallbacks();
                Update(gameTime);
                if (exiting)
                    break;
                SpriteBatch.BeginFrame();
                Draw(gameTime);
                SpriteBatch.EndFrame();
                // A late frame just skips the sleep, so game time falls behind real time, whereas
                // XNA's fixed-step Game runs extra Updates without Draw to catch up.
                TimeSpan ahead = TimeSpan.FromTicks(FrameTime.Ticks * frame) - clock.Elapsed;
                if (ahead > TimeSpan.Zero)
                    Thread.Sleep(ahead);
            }
            UnloadContent();
        }

        /// <summary>Ends the loop after the Update that is running.</summary>
        public void Exit() { exiting = true; }

        protected virtual void Initialize() { LoadContent(); }
        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (GameComponent component in Components)
                component.Update(gameTime);
        }

        protected virtual void Draw(GameTime gameTime) { }

        public void Dispose() { }
    }

    public class GraphicsDeviceManager
    {
        public GraphicsDevice GraphicsDevice { get; } = new GraphicsDevice();
        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }

        public GraphicsDeviceManager(Game game) { game.graphicsDeviceManager = this; }

        /// <summary>
        /// Does nothing, so the viewport stays 1280 by 720 whatever the preferred sizes, where XNA
        /// resizes the back buffer to them.
        /// </summary>
        public void ApplyChanges() { }
    }

    /// <summary>Prints the stand-in's lines on standard output, in UTF-8.</summary>
    internal static class Printer
    {
        static readonly TextWriter output = new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false));

        internal static void Write(params string[] lines)
        {
            lock (output)
            {
                foreach (string line in lines)
                    output.WriteLine(line);
                output.Flush();
            }
        }
    }

    /// <summary>Thread.SetProcessorAffinity is an Xbox 360 member; here it does nothing.</summary>
    public static class ThreadExtensions
    {
        public static void SetProcessorAffinity(this Thread thread, int[] hardwareThreads) { }
    }
}
