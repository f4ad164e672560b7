namespace Panther.Core.Model.WindowProviders
{
    /// <summary>
    /// Window use of one canvas: how many windows it holds, how many more it can take (of each
    /// kind and in all), and whether it holds more than allowed.
    /// </summary>
    public class CanvasInfo
    {
        public Canvas Canvas { get; set; }

        public int WindowCount { get; set; }

        public int MaxWindows { get; set; }

        public WindowInfoCollection WindowInfoForEachQuality { get; } = new WindowInfoCollection();

        public int WindowsRemaining => WindowInfoForEachQuality.Select(wi => wi.AvailableWindows).DefaultIfEmpty(0).Max();

        public bool HasErrors => WindowCount > MaxWindows;
    }
}
