// Stand-in for plugins the game's files name only in `using` lines (GameAnalytics, Soomla store,
// and other store and utility libraries): the namespaces exist and are empty (a namespace needs a
// type to exist in C#, so each holds one internal marker).
namespace GameAnalyticsSDK
{
    internal static class NamespaceMarker { }
}

namespace Soomla
{
    internal static class NamespaceMarker { }
}

namespace Soomla.Store
{
    internal static class NamespaceMarker { }
}

namespace SampleClassLibrary
{
    internal static class NamespaceMarker { }
}

namespace SampleClassLibrary.Localization
{
    internal static class NamespaceMarker { }
}

namespace UtilsClean
{
    internal static class NamespaceMarker { }
}

namespace rStore
{
    internal static class NamespaceMarker { }
}

namespace Stores
{
    internal static class NamespaceMarker { }
}
