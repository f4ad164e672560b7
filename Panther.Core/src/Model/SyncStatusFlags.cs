using System;

namespace Panther.Core.Model
{
    /// <summary>
    /// Bits of a source-linked input's SyncStatus; a set bit means that check passes, so 0x0F is
    /// a fully locked input.
    /// </summary>
    [Flags]
    public enum SyncStatusFlags
    {
        SyncOk = 1 << 0,
        SyncTotal = 1 << 1,
        SyncOffset = 1 << 2,
        SyncDrift = 1 << 3
    }
}
