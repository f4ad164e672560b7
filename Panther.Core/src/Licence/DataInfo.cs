using System;

namespace Panther.Core.Licence;

/// <summary>
/// The last date the application was seen running, kept to detect a clock set back.
/// </summary>
public sealed class DataInfo
{
    public string Descriptor { get; set; } = "CSLD";

    public int Version { get; set; } = 1;

    public DateOnly LastKnownDate { get; set; }
}
