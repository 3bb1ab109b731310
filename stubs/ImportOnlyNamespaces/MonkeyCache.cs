// Stand-in for MonkeyCache and MonkeyCache.FileStore (not served here): only imported (5 files), Barrel is never used.
namespace MonkeyCache
{
    // Makes the namespace MonkeyCache exist.
    static class NamespaceMarker
    {
    }
}

namespace MonkeyCache.FileStore
{
    // Makes the namespace MonkeyCache.FileStore exist.
    static class NamespaceMarker
    {
    }
}
