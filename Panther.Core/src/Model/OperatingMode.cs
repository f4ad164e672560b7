namespace Panther.Core.Model
{
    /// <summary>
    /// This is specifically for the Meeting Window Processor Module...typically elements are hidden (Options, RestoreAll, DeleteAll...
    /// </summary>
    public enum OperatingMode
    {
        Classic,
        Dynamic,
    }
}
