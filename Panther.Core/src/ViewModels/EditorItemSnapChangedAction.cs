namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Enumeration that defines how an editor item should handle changing a snap line.
    /// </summary>
    public enum EditorItemSnapChangedAction
    {
        /// <summary>
        /// Add a snap line.
        /// </summary>
        Add,

        /// <summary>
        /// Remove a snap line.
        /// </summary>
        Remove
    }
}
