using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Defines an interface for getting and setting of properties associated with the EditorItemViewModel.
    /// Used to group property updates (avoid multiple Manage calls for each property) and apply PropertyBinding rules.
    /// </summary>
    public interface IEditorItemProperty
    {
        /// <summary>
        /// Gets a given value from the item given (if applicable).
        /// <param name="item">Input item to get value from.</param>
        /// </summary>
        int GetValue(IPlaceableItem item, string propertyName);

        /// <summary>
        /// Sets a given value from the item given (if applicable).
        /// <param name="item">Input item to set value to.</param>
        /// <param name="newValue">Input value to set.</param>
        /// <param name="propertyName">PropertyChanged name on the item that has changed.</param>
        /// </summary>
        void SetValue(IPlaceableItem item, int newValue, string propertyName);
    }
}
