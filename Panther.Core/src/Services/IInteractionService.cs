using System.Threading.Tasks;

using Panther.Core.ViewModels.Dialogs;

namespace Panther.Core.Services
{
    /// <summary>
    /// Interface that abstracts away different OSs interaction requirements.
    /// </summary>
    public interface IInteractionService
    {
        /// <summary>
        /// High level function that shows a file dialog.
        /// </summary>
        /// <param name="filename">Will contain the filename when user has selected it.</param>
        /// <param name="initialDirectory">The initial directory to open.</param>
        /// <param name="title">Title of the file dialog.</param>
        /// <param name="filter">Filter for the file dialog if needed.</param>
        /// <returns>True if file was selected, otherwise false.</returns>
        bool TrySelectSingleFileLoad(ref string filename, string initialDirectory, string title, 
            string filter = "");

        /// <summary>
        /// High level function that shows a file dialog.
        /// </summary>
        /// <param name="filenames">Will contain an array of filenames when user has selected it.</param>
        /// <param name="initialDirectory">The initial directory to open.</param>
        /// <param name="title">Title of the file dialog.</param>
        /// <param name="filter">Filter for the file dialog if needed.</param>
        /// <returns>True if file(s) was selected, otherwise false.</returns>
        bool TrySelectMultipleFilesLoad(ref string[] filenames, string initialDirectory, string title,
            string filter = "");

        /// <summary>
        /// High level function that calls a save file dialog.
        /// </summary>
        /// <param name="filename">Will contain the filename when user has selected it.</param>
        /// <param name="initialDirectory">The initial directory to open.</param>
        /// <param name="title">Title of the file dialog.</param>
        /// <param name="filter">Filter for the file dialog if needed.</param>
        /// <returns>True if file was selected, otherwise false.</returns>
        bool TrySelectSingleFileSave(ref string filename, string initialDirectory, string title, 
            string filter = "");

        /// <summary>
        /// High level function that shows a directory dialog.
        /// </summary>
        /// <param name="directoryName">Will contain the directory name when user has selected it.</param>
        /// <param name="title">Title of the directory dialog.</param>
        /// <returns>True if directory was selected, otherwise false.</returns>
        bool TrySelectDirectory(ref string directoryName, string title);

        /// <summary>
        /// High level function that presents a confirm input box.
        /// </summary>
        /// <param name="title">Title of the input box.</param>
        /// <param name="message">Message to show.</param>
        /// <returns>True if accepted, otherwise false.</returns>
        bool ConfirmDialogBox(string title, string message);

        /// <summary>
        /// High level function that shows a content dialog.
        /// </summary>
        /// <param name="viewmodel">The MessageDialogViewModel to show.</param>
        /// <returns>The pressed dialog button as a MessageDialogButtons enum.</returns>
        Task<MessageDialogButtons> ShowContentDialogAsync(MessageDialogViewModel viewmodel);
        
        /// <summary>
        /// High level function that shows a content dialog.
        /// </summary>
        /// <param name="title">The title of the input box.</param>
        /// <param name="message">The message to show.</param>
        /// <param name="buttonOptions">What buttons options to show.</param>
        /// <param name="settings">The dialog settings to use.</param>
        /// <returns>The pressed dialog button as a MessageDialogButtons enum.</returns>
        Task<MessageDialogButtons> ShowContentDialogAsync(string title, string message, MessageDialogOptions buttonOptions, DialogSettings? settings = null);

        /// <summary>
        /// High level function that shows a progress dialog.
        /// </summary>
        /// <param name="progressvm">The ProgressDialogViewModel to show.</param>
        void ShowProgressDialog(ProgressDialogViewModel progressvm);
    }
}
