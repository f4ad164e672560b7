namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Describes how to handle the selection of a canvas component.
    /// </summary>
    public enum SelectionChangedAction
    {
        /// <summary>
        /// Add a new canvas component.
        /// </summary>
        Add, 

        /// <summary>
        /// Clear the canvas component.
        /// </summary>
        Remove, 

        /// <summary>
        /// Refresh the canvas component.
        /// </summary>
        Refresh,

        /// <summary>
        /// Unselect all components.
        /// </summary>
        Clear
    }
}
