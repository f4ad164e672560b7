/*
 * Modes for executing changes, with explicit values 0 to 2 that fix the numbering.
 */
namespace Panther.Core.Devices
{
    public enum ChangeExecutionMode
    {
        Immediate = 0,
        ImmediatePaused = 1,
        Synchronised = 2
    }
}
