namespace Panther.Core.ViewModels.Dialogs
{
    /// <summary>
    /// The type of buttons to show on a message dialog box.
    /// </summary>
    public enum MessageDialogOptions
    {
        /// <summary>
        /// Affirmative Button
        /// </summary>
        Affirmative,

        /// <summary>
        /// Affirmative and Negative Buttons (if supported)
        /// </summary>
        AffirmativeAndNegative,

        /// <summary>
        /// Affirmative, Negative and one Auxiliary Buttons (if supported)
        /// </summary>
        AffirmativeAndNegativeAndSingleAuxiliary,

        /// <summary>
        /// Affirmative and Negative with two Auxiliary Buttons
        /// </summary>
        AffirmativeAndNegativeAndDoubleAuxiliary,

        /// <summary>
        /// Affirmative and Negative, where Affirmative takes a destructive action (i.e. windows will be lost)
        /// </summary>
        DestructiveAffirmativeAndNegative,

        /// <summary>
        /// Double Auxiliary Buttons
        /// </summary>
        DoubleAuxiliary,

        /// <summary>
        /// Destructive Affirmative, Negative and one Auxiliary Buttons (if supported)
        /// </summary>
        DestructiveAffirmativeAndNegativeAndSingleAuxiliary,

        /// <summary>
        /// Negative Button
        /// </summary>
        Negative,

        /// <summary>
        /// Affirmative and Single Auxiliary Buttons (if supported)
        /// </summary>
        AffirmativeAndSingleAuxiliary,

        /// <summary>
        /// Negative and Single Auxiliary Buttons (if supported)
        /// </summary>
        NegativeAndSingleAuxiliary,
    }
}
