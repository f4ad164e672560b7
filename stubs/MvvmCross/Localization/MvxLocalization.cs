// Stand-in for MvvmCross (not served by the package registry here): a project file imports this
// namespace but uses nothing from it.
namespace MvvmCross.Localization
{
    internal static class NamespaceMarker
    {
    }
}
