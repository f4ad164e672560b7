// Stand-in for MvvmCross (not served by the package registry here): one view imports this type with
// `using static` and uses none of its members.
namespace MvvmCross.Platforms.Wpf.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxWindowPresentationAttribute : Attribute
    {
    }
}
