using Panther.Core.Helpers;

namespace Panther.Core.Model
{
    /// <summary>
    /// Horizontal alignment: Left as the zero default, Center or Right.
    /// </summary>
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }
}
