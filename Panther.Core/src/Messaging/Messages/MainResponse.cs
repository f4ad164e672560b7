namespace Panther.Core.Messaging.Messages;

/// <summary>
/// The fields of the unit's System.Messages reply that the program reads.
/// </summary>
public class MainResponse
{
    /// <summary>
    /// "Yes" while the unit runs a minimal image (recovery) instead of its full firmware.
    /// </summary>
    public string MinimalImageMode { get; set; }
}
