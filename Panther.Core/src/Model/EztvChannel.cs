/*
 * A stream type that adds nothing to IPStream; the debugger shows FullName, Name and URL.
 */
using Panther.Core.Devices;
using System.Diagnostics;

namespace Panther.Core.Model
{
    [DebuggerDisplay("{FullName} {Name} {URL}")]
    public class EztvChannel : IPStream
    {
    }
}
