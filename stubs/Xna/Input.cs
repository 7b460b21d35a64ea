// Stand-in for the XNA Framework 3.1 gamepads and keyboard. The pads are fed from standard
// input, one line a command, read on a background thread:
//   [N ]A|B|X|Y|Start|Back|Up|Down|Left|Right|LT|RT  press on pad N (1-4, default 1) for one frame
//   [N ]stick X Y    hold the left stick at X Y (-1..1)      [N ]signin NAME   sign a gamer in
//   wait MS          let MS ms of game time pass            screen            print the last frame
// A press is released the next frame, and the next line is taken after that. Pad 1 is connected
// from the start, another pad from its first line. The keyboard is always empty.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState { Released, Pressed }

    public struct GamePadButtons
    {
        public ButtonState A { get; internal set; }
        public ButtonState B { get; internal set; }
        public ButtonState X { get; internal set; }
        public ButtonState Y { get; internal set; }
        public ButtonState Back { get; internal set; }
        public ButtonState Start { get; internal set; }
    }

    public struct GamePadDPad
    {
        public ButtonState Up { get; internal set; }
        public ButtonState Down { get; internal set; }
        public ButtonState Left { get; internal set; }
        public ButtonState Right { get; internal set; }
    }

    public struct GamePadThumbSticks
    {
        public Vector2 Left { get; internal set; }
    }

    public struct GamePadTriggers
    {
        public float Left { get; internal set; }
        public float Right { get; internal set; }
    }

    public struct GamePadState
    {
        public bool IsConnected { get; internal set; }
        public GamePadButtons Buttons { get; internal set; }
        public GamePadDPad DPad { get; internal set; }
        public GamePadThumbSticks ThumbSticks { get; internal set; }
        public GamePadTriggers Triggers { get; internal set; }
    }

    public struct KeyboardState { }

    public static class Keyboard
    {
        public static KeyboardState GetState() { return new KeyboardState(); }
    }

    public static class GamePad
    {
        internal static readonly GamePadState[] States = { new GamePadState { IsConnected = true }, new GamePadState(), new GamePadState(), new GamePadState() };

        public static GamePadState GetState(PlayerIndex playerIndex) { return States[(int)playerIndex]; }

        /// <summary>
        /// Always true here, even for a pad that is not connected, where XNA returns false.
        /// </summary>
        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor) { return true; }
    }

    internal static class PadLines
    {
        static readonly ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        static Thread reader;
        static int waitFrames;

        /// <summary>Called once a frame on the game's thread, before Update.</summary>
        internal static void Take()
        {
            if (reader == null)
            {
                TextReader input = new StreamReader(Console.OpenStandardInput(), Encoding.UTF8);
                reader = new Thread(() => { string line; while ((line = input.ReadLine()) != null) lines.Enqueue(line); }) { IsBackground = true };
                reader.Start();
            }
            bool released = false;
            for (int i = 0; i < 4; i++)
            {
                GamePadState state = GamePad.States[i];
                // Every pad's buttons, D-pad and triggers are released here the frame after a
                // press, and that frame takes no line, whereas an XNA button stays down while
                // held.
                released |= !Equals(state.Buttons, new GamePadButtons()) || !Equals(state.DPad, new GamePadDPad()) || !Equals(state.Triggers, new GamePadTriggers());
                GamePad.States[i] = new GamePadState { IsConnected = state.IsConnected, ThumbSticks = state.ThumbSticks };
            }
            if (released)
                return;
            if (waitFrames > 0)
            {
                waitFrames--;
                return;
            }
            string next;
            while (lines.TryDequeue(out next))
                if (Run(next))
                    return;
        }

        /// <summary>True when the line takes up this frame.</summary>
        static bool Run(string line)
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int pad = 0, number;
            if (words.Length > 1 && int.TryParse(words[0], out number) && number >= 1 && number <= 4)
            {
                pad = number - 1;
                words = words.Skip(1).ToArray();
                GamePad.States[pad].IsConnected = true;
            }
            if (words.Length == 0)
                return false;
            switch (words[0])
            {
                case "wait":
                    // Game time here passes only by frames: wait 500 gives round(30) - 1 = 29
                    // frames skipped after this one, 30 in all.
                    waitFrames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 60 / 1000) - 1;
                    return true;
                case "screen":
                    Printer.Write(SpriteBatch.LastFrame().ToArray());
                    return false;
                case "stick":
                    // Stored as given, with no dead zone or clamping, while XNA's GetState applies
                    // a dead zone and keeps each axis within -1..1.
                    GamePad.States[pad].ThumbSticks = new GamePadThumbSticks { Left = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)) };
                    return false;
                case "signin":
                    SignedInGamer.SignIn((PlayerIndex)pad, line.Substring(line.IndexOf("signin") + 7).Trim());
                    return false;
                default:
                    return Guide.Press((PlayerIndex)pad, words[0]) || Press(pad, words[0]);
            }
        }

        static bool Press(int pad, string button)
        {
            GamePadButtons buttons = new GamePadButtons();
            GamePadDPad dPad = new GamePadDPad();
            GamePadTriggers triggers = new GamePadTriggers();
            switch (button)
            {
                case "A": buttons.A = ButtonState.Pressed; break;
                case "B": buttons.B = ButtonState.Pressed; break;
                case "X": buttons.X = ButtonState.Pressed; break;
                case "Y": buttons.Y = ButtonState.Pressed; break;
                case "Start": buttons.Start = ButtonState.Pressed; break;
                case "Back": buttons.Back = ButtonState.Pressed; break;
                case "Up": dPad.Up = ButtonState.Pressed; break;
                case "Down": dPad.Down = ButtonState.Pressed; break;
                case "Left": dPad.Left = ButtonState.Pressed; break;
                case "Right": dPad.Right = ButtonState.Pressed; break;
                case "LT": triggers.Left = 1; break;
                case "RT": triggers.Right = 1; break;
                default: return false;
            }
            GamePadState state = GamePad.States[pad];
            state.Buttons = buttons;
            state.DPad = dPad;
            state.Triggers = triggers;
            GamePad.States[pad] = state;
            return true;
        }
    }
}
