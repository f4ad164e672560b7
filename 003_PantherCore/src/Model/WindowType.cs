namespace Panther.Core.Model
{
    /// <summary>
    /// Normal is zero; Label is the only other window type.
    /// </summary>
    public enum WindowType
    {
        Normal,
        Label
    }
}
