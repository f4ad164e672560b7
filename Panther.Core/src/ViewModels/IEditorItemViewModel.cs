using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    /// <summary>
    /// Interface for all editor items / windows.
    /// </summary>
    public interface IEditorItemViewModel
    {
        /// <summary>
        /// Gets or sets the item underlying the current ViewModel.
        /// </summary>
        IPlaceableItem Item { get; set; }

        /// <summary>
        /// Gets or sets the aspect ratio for the final viewmodel (e.g. 16:9, 4:3) etc.
        /// </summary>
        double AspectRatio { get; set; }

        /// <summary>
        /// Gets or sets the assigned video wall viewmodel
        /// </summary>
        VideoWallViewModel AssignedVideoWallViewModel { get; set; }

        /// <summary>
        /// Gets if the width and height should be shown in the editor panel.
        /// </summary>
        bool ShowWidthAndHeightSizeWithoutBezel { get; }

        /// <summary>
        /// Gets the item x pixel size (with bezels).
        /// </summary>
        double XPixelSize { get; }

        /// <summary>
        /// Gets the item y pixel size (with bezels).
        /// </summary>
        double YPixelSize { get; }

        /// <summary>
        /// Unlike XPixelSize, the calculated size has no bezel note, so do not assume the two
        /// values match.
        /// </summary>
        double CalculatedXPixelSize { get; }

        double CalculatedYPixelSize { get; }

        /// <summary>
        /// Gets whether the item uses bezels.
        /// </summary>
        bool HasBezels { get; }

        /// <summary>
        /// Gets bottom thickness of bezel (if applicable).
        /// </summary>
        int BezelBottom { get; }

        /// <summary>
        /// Gets left side thickness of bezel (if applicable).
        /// </summary>
        int BezelLeft { get; }

        /// <summary>
        /// Gets right side thickness of bezel (if applicable).
        /// </summary>
        int BezelRight { get; }

        /// <summary>
        /// Gets top thickness of bezel (if applicable).
        /// </summary>
        int BezelTop { get; }

        /// <summary>
        /// Gets height of the item excluding bezel (if applicable).
        /// </summary>
        double Height { get; }

        /// <summary>
        /// Gets height of the item including bezel (if applicable).
        /// </summary>
        double HeightFull { get; }

        /// <summary>
        /// Gets the left position of the item excluding bezel (if applicable).
        /// </summary>
        double Left { get; }

        /// <summary>
        /// Gets the left position of the item excluding bezel (if applicable).
        /// </summary>
        double LeftNoBezel { get; }

        /// <summary>
        /// Gets the top position of the item excluding bezel (if applicable).
        /// </summary>
        double Top { get; }

        /// <summary>
        /// Gets the top position of the item excluding bezel (if applicable).
        /// </summary>
        double TopNoBezel { get; }

        /// <summary>
        /// Gets width of the item excluding bezel (if applicable).
        /// </summary>
        double Width { get; }

        /// <summary>
        /// Gets width of the item including bezel (if applicable).
        /// </summary>
        double WidthFull { get; }

        /// <summary>
        /// Gets or sets the rotation of the item. Typically only used in MPS mode.
        /// </summary>
        int Rotation { get; set; }

        /// <summary>
        /// Gets or sets whether the height should follow the width (or vice versa).
        /// </summary>
        bool MaintainAspectRatio { get; set; }

        /// <summary>
        /// Gets or sets whether the item is enabled (movable etc.).
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether the item is highlighted (mouse over etc.).
        /// </summary>
        bool IsHighlighted { get; set; }

        /// <summary>
        /// Gets or sets whether the item is currently selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets whether the item can be selected.
        /// </summary>
        bool CanSelect { get; }

        /// <summary>
        /// Gets whether the item should be selectable via the editor.
        /// </summary>
        bool IsSelectable { get; }

        /// <summary>
        /// Gets or sets whether the item is currently visible and renderable.
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets whether the window item is locked once positioned.
        /// </summary>
        bool IsLocked { get; set; }

        /// <summary>
        /// Sets the initial position to a safe space.
        /// </summary>
        void SetInitialPosition();

        /// <summary>
        /// Called to indicate the user completed a move or resize operation.
        /// </summary>
        void DragResizeCompleted();

        /// <summary>
        /// Called to indicate the user started a move or resize operation.
        /// </summary>
        void DragResizeStarted();

        /// <summary>
        /// Gets the bounding box of the item.
        /// </summary>
        /// <param name="ignoreBezels">Whether to ignore bezels if required..</param>
        /// <returns>Rect object containing bounding box.</returns>
        PortableRect GetBoundingBox(bool ignoreBezels = true);

        /// <summary>
        /// The canvas-space version of GetBoundingBox; the two may use different coordinate spaces.
        /// </summary>
        PortableRect GetBoundingBoxCanvas(bool ignoreBezels = true);

        /// <summary>
        /// Test if the given bounds intersects with this bounds.
        /// </summary>
        /// <param name="left">Left bounds.</param>
        /// <param name="top">Top bounds.</param>
        /// <param name="right">Right bounds.</param>
        /// <param name="bottom">Bottom bounds.</param>
        /// <returns>True if the input bounds intersects, false if not.</returns>
        bool Intersects(double left, double top, double right, double bottom);
    }
}
