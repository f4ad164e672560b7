using System;

namespace Panther.Core.Licence;

/// <summary>
/// The signed content of a licence key; a key without an expiry date does not expire.
/// </summary>
public sealed class LicenseInfo
{
    public string Descriptor { get; set; }

    public int Version { get; set; }

    public DateOnly? ExpiryDate { get; set; }
}
