namespace Panther.Core.Devices
{
    /// <summary>
    /// Interface for a xml serializable class that needs to reset its history (revision) counter
    /// </summary>
    public interface IAcceptChanges
    {
        /// <summary>
        /// Resets the history (revision) counter once the current state is accepted.
        /// </summary>
        void AcceptChanges();
    }

}
