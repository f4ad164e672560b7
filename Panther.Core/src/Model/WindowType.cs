namespace Panther.Core.Model
{
    /// <summary>
    /// Normal is zero. A Crestron window shows the window context menu in the wall editor.
    /// </summary>
    public enum WindowType
    {
        Normal,
        Label,
        Crestron
    }
}
