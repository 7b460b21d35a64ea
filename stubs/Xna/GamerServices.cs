// Stand-in for the XNA Framework 3.1 gamer services (the Xbox 360 Guide, sign-in and
// marketplace). Message boxes are printed and answered from the pad lines; the storage selector
// picks the one device; trial mode holds unless a test clears SimulateTrialMode; nobody is
// signed in until a `signin` line; the marketplace never sells anything.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { Alert, Warning }

    public class GamerPrivilegeException : Exception
    {
        public GamerPrivilegeException(string message) : base(message) { }
    }

    public class GameDefaults { }

    public class GamerProfile
    {
        public Texture2D GamerPicture { get; } = new Texture2D("GamerPicture", 64, 64);
    }

    public class SignedInEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; private set; }

        internal SignedInEventArgs(SignedInGamer gamer) { Gamer = gamer; }
    }

    public class SignedInGamer
    {
        static readonly List<SignedInGamer> gamers = new List<SignedInGamer>();

        public static IEnumerable<SignedInGamer> SignedInGamers { get { return gamers; } }
        public static event EventHandler<SignedInEventArgs> SignedIn;

        public PlayerIndex PlayerIndex { get; private set; }
        public string Gamertag { get; private set; }
        public GameDefaults GameDefaults { get; } = new GameDefaults();

        public GamerProfile GetProfile() { return new GamerProfile(); }

        internal static void SignIn(PlayerIndex playerIndex, string gamertag)
        {
            SignedInGamer gamer = new SignedInGamer { PlayerIndex = playerIndex, Gamertag = gamertag };
            gamers.RemoveAll(g => g.PlayerIndex == playerIndex);
            gamers.Add(gamer);
            if (SignedIn != null)
                SignedIn(null, new SignedInEventArgs(gamer));
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }
    }

    public static class Guide
    {
        class Result : IAsyncResult
        {
            public object AsyncState { get; set; }
            public WaitHandle AsyncWaitHandle { get { return null; } }
            public bool CompletedSynchronously { get { return false; } }
            /// <summary>
            /// Completed at once, even while its box is still open, unlike XNA, whose result stays
            /// incomplete until the box is answered; the wait handle is null too.
            /// </summary>
            public bool IsCompleted { get { return true; } }
            public int? Answer;
            public StorageDevice Device;
        }

        class MessageBox
        {
            public PlayerIndex Player;
            public int Buttons, Focus;
            public AsyncCallback Callback;
            public Result Result;
        }

        static readonly List<Action> callbacks = new List<Action>();
        static MessageBox open;

        /// <summary>True unless a test sets it: the game stays in trial.</summary>
        public static bool SimulateTrialMode { get; set; } = true;
        /// <summary>
        /// SimulateTrialMode defaults to true here, so IsTrialMode holds until a test clears it,
        /// while XNA's SimulateTrialMode starts false.
        /// </summary>
        public static bool IsTrialMode { get { return SimulateTrialMode; } }
        public static bool IsVisible { get { return open != null; } }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            string[] labels = buttons.ToArray();
            // A box that is already open is replaced and its callback never runs, where XNA throws
            // GuideAlreadyVisibleException.
            open = new MessageBox { Player = player, Buttons = labels.Length, Focus = focusButton, Callback = callback, Result = new Result { AsyncState = state } };
            Printer.Write("messagebox \"" + title + "\" \"" + text + "\" buttons: " + string.Join(" ", labels.Select((label, i) => i + "=" + label)) + " focus " + focusButton);
            return open.Result;
        }

        public static int? EndShowMessageBox(IAsyncResult result) { return ((Result)result).Answer; }

        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            Result result = new Result { AsyncState = state, Device = new StorageDevice() };
            callbacks.Add(() => callback(result));
            return result;
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result) { return ((Result)result).Device; }

        public static void ShowMarketplace(PlayerIndex player)
        {
            SignedInGamer gamer = SignedInGamer.SignedInGamers.FirstOrDefault(g => g.PlayerIndex == player);
            if (gamer == null)
                throw new GamerPrivilegeException("No gamer is signed in on " + player + ".");
            Printer.Write("marketplace " + gamer.Gamertag + ": nothing bought");
        }

        /// <summary>Up and Down move the open box's focus, A picks it, B dismisses the box. True
        /// when the press went to the box.</summary>
        internal static bool Press(PlayerIndex player, string button)
        {
            if (open == null || open.Player != player)
                return false;
            if (button == "Up")
                open.Focus = Math.Max(0, open.Focus - 1);
            else if (button == "Down")
                open.Focus = Math.Min(open.Buttons - 1, open.Focus + 1);
            else if (button == "A" || button == "B")
            {
                MessageBox box = open;
                open = null;
                box.Result.Answer = button == "A" ? box.Focus : (int?)null;
                Printer.Write("messagebox answer " + (box.Result.Answer.HasValue ? box.Result.Answer.ToString() : "null"));
                callbacks.Add(() => box.Callback(box.Result));
            }
            return true;
        }

        /// <summary>Runs the finished dialogs' callbacks on the game's thread, between frames.</summary>
        internal static void RunCallbacks()
        {
            Action[] due = callbacks.ToArray();
            callbacks.Clear();
            foreach (Action callback in due)
                callback();
        }
    }
}
