// Stand-in for DOTween: the namespaces the game's files name only in `using` lines
// (a namespace needs a type to exist in C#, so each holds one internal marker).
namespace DG.Tweening.Core.Enums
{
    internal static class NamespaceMarker { }
}

namespace DG.Tweening.Core.Surrogates
{
    internal static class NamespaceMarker { }
}

namespace DG.Tweening.Plugins
{
    internal static class NamespaceMarker { }
}

namespace DG.Tweening.Plugins.Options
{
    internal static class NamespaceMarker { }
}

namespace DG.DOTweenEditor
{
    internal static class NamespaceMarker { }
}
