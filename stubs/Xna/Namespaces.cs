// Stand-in for the XNA Framework 3.1 Net and Media namespaces: the game names them in using
// lines and calls nothing in them.
namespace Microsoft.Xna.Framework.Net
{
    internal static class NetworkSession { }
}

namespace Microsoft.Xna.Framework.Media
{
    internal static class MediaPlayer { }
}
