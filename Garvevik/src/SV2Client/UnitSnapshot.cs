using System;

namespace SV2Client
{
    /// <summary>
    /// The kind of unit behind a URI; Garvevik1 units speak the Garvevik web service model.
    /// </summary>
    public enum UnitURN
    {
        Garvevik1
    }

    public enum UnitCapabilities
    {
        None,
        Decoder,
        Encoder
    }

    public enum UnitResponsiveness
    {
        Unknown,
        Responsive,
        Unresponsive
    }

    /// <summary>
    /// Added and Removed follow the monitor's list; Updated follows a change of a unit's context or
    /// responsiveness; Polled and Depolled tell that polling of a unit started or stopped.
    /// </summary>
    public enum UnitSnapshotProgressType
    {
        Added,
        Updated,
        Removed,
        Polled,
        Depolled
    }

    /// <summary>
    /// One unit as the monitor last saw it. A snapshot does not change: the monitor replaces it.
    /// </summary>
    public record UnitSnapshot
    {
        /// <summary>
        /// The unit's serial number, as its info reports it.
        /// </summary>
        public string Uuid { get; init; }

        public Uri Uri { get; init; }

        public UnitURN Urn { get; init; }

        public UnitCapabilities Capabilities { get; init; }

        /// <summary>
        /// The unit's Garvevik.Types.ContextData, built up from the polls.
        /// </summary>
        public object Context { get; init; }

        /// <summary>
        /// True while the unit is in the monitor's list.
        /// </summary>
        public bool IsPresent { get; init; }

        public UnitResponsiveness Responsiveness { get; init; }
    }

    public class UnitProgressSnapshot
    {
        public UnitProgressSnapshot(UnitSnapshotProgressType progressType, UnitSnapshot snapshot)
        {
            ProgressType = progressType;
            Snapshot = snapshot;
        }

        public UnitSnapshotProgressType ProgressType { get; }

        public UnitSnapshot Snapshot { get; }
    }
}
