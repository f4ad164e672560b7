using System;
using System.Windows.Input;

namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Defines an interface for handling drop drag operations for a ViewModel that supports ItemsSource binding.
    /// </summary>
    public interface ISupportsDragDrop
    {
        /// <summary>
        /// Checks if the given type can be dropped on this instance of the ViewModel.
        /// </summary>
        /// <param name="dropItemType">Input type.</param>
        /// <returns>Returns if can drop this instance.</returns>
        bool CanSupportDrop(Type dropItemType);

        /// <summary>
        /// Gets or sets the command to handle preview drop operations.
        /// </summary>
        ICommand PreviewDropCommand { get; set; }

        /// <summary>
        /// Gets whether this particular view model can insert internal items. This prevents ItemSource from being changed to fix canvas output
        /// output connectors dragging them out of the listbox.
        /// </summary>
        bool CanInsertItems { get; }
    }
}
