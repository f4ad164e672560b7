/*
 * No/Yes choice in which No is zero, so an unset value reads No.
 */
namespace Panther.Core.Model
{
    public enum LayoutLock
    {
        No,
        Yes
    }
}
