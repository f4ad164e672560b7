namespace Panther.Core.Model.WindowProviders
{
    /// <summary>
    /// A kind of window (scaler) the unit offers: its id (a window's WDPQ), how many scalers of
    /// its group one window takes, and how many windows of this kind are placed.
    /// </summary>
    public class WindowQuality
    {
        public string Name { get; set; }

        public int TypeID { get; set; }

        public bool SupportsSourceLinking { get; set; }

        public WindowGroup Group { get; set; }

        public int ScalerWeight { get; set; } = 1;

        /// <summary>
        /// Scalers used by the windows of this kind (windows times ScalerWeight).
        /// </summary>
        public int WindowCount { get; set; }

        public override string ToString() => $"{Name} {TypeID} W={ScalerWeight} C={WindowCount}";
    }
}
