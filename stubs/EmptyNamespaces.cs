// Stand-in for plugin namespaces that the game's files import but use nothing from (Facebook,
// Google Mobile Ads, Unity Ads, DOTween, SimpleJSON and two of the game's own namespaces that no file declares):
// a plain stand-in written from the game's `using` lines. A namespace exists for `using` only
// when it declares a type, so each holds one internal marker type and nothing else.
namespace Facebook.Unity
{
    internal static class NamespaceMarker { }
}

namespace GoogleMobileAds.Api
{
    internal static class NamespaceMarker { }
}

namespace UnityEngine.Advertisements
{
    internal static class NamespaceMarker { }
}

namespace DG.Tweening
{
    internal static class NamespaceMarker { }
}

namespace DG.Tweening.Plugins.Options
{
    internal static class NamespaceMarker { }
}

namespace SimpleJSON
{
    internal static class NamespaceMarker { }
}

namespace ModeNameSpace
{
    internal static class NamespaceMarker { }
}

namespace ObscuredNameSpace
{
    internal static class NamespaceMarker { }
}
