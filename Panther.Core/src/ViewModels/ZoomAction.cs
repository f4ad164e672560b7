namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Defines the zoom operation required.
    /// </summary>
    public enum ZoomAction
    {
        /// <summary>
        /// Zoom in.
        /// </summary>
        ZoomIn, 

        /// <summary>
        /// Zoom out.
        /// </summary>
        ZoomOut, 

        /// <summary>
        /// Zoom to a given value.
        /// </summary>
        ZoomToValue,

        /// <summary>
        /// Zoom to value where all items are visible.
        /// </summary>
        SetZoomToFit
    }

}
