namespace Panther.Core.Model.WindowProviders
{
    /// <summary>
    /// How many more windows of one kind a canvas can take.
    /// </summary>
    public class WindowInfo
    {
        public WindowQuality WindowQuality { get; set; }

        public int AvailableWindows { get; set; }
    }
}
