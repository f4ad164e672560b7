/*
 * Two layout modes; Normal is zero, so an unset mode reads Normal.
 */
namespace Panther.Core.Model
{
    public enum LayoutMode
    {
        Normal,
        Overview
    }
}
