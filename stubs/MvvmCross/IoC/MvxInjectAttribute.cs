// Stand-in for MvvmCross (not served by the package registry here): marks a property the container fills.
namespace MvvmCross.IoC
{
    [AttributeUsage(AttributeTargets.Property)]
    public class MvxInjectAttribute : Attribute
    {
    }
}
