namespace Panther.Core.ViewModels.Dialogs
{
    /// <summary>
    /// Message box options to show.
    /// </summary>
    public enum MessageDialogButtons
    {
        /// <summary>
        /// Negative Button pressed
        /// </summary>
        Negative,

        /// <summary>
        /// Affirmative Button pressed
        /// </summary>
        Affirmative,

        /// <summary>
        /// First Auxiliary button pressed.
        /// </summary>
        FirstAuxiliary,

        /// <summary>
        /// Second Auxiliary button pressed.
        /// </summary>
        SecondAuxiliary
    }
}
