namespace Panther.Core.ViewModels
{
    /// <summary>
    /// The different actions of a position changed event.
    /// </summary>
    public enum PositionChangedAction
    {
        /// <summary>Updates the current drag resize.</summary>
        Update,

        /// <summary>when starting a drag resize record the current positoin.</summary>
        RecordInitial,

        /// <summary>When a drag resize is completed.</summary>
        Completed
    }
}
