// Stand-in for the XNA Framework 3.1 storage device: a folder,
// <home>/SavedGames/<exe name>/AllPlayers/, always connected. Tests point Root elsewhere.
using System;
using System.IO;
using System.Reflection;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageContainer : IDisposable
    {
        public string Path { get; private set; }

        internal StorageContainer(string path) { Path = path; }

        public void Dispose() { }
    }

    public class StorageDevice
    {
        internal static string Root = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "SavedGames",
            (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name, "AllPlayers");

        /// <summary>
        /// Always true in this stub, whereas XNA reports whether the device is still attached.
        /// </summary>
        public bool IsConnected { get { return true; } }

        internal StorageDevice() { }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(Directory.CreateDirectory(System.IO.Path.Combine(Root, titleName)).FullName);
        }
    }
}
