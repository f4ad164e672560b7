namespace Panther.Core.ViewModels
{
    /// <summary>
    /// The scan types that can be displayed.
    /// </summary>
    public enum ScanTypesDisplay
    {
        /// <summary>
        /// Interlaced scan type.
        /// </summary>
        Interlaced, 

        /// <summary>
        /// Progressive scan type.
        /// </summary>
        Progressive 
    }
}
