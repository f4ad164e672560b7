using System.Collections.Generic;

using Panther.Core.Devices;
using Panther.Core.Model;
using Panther.Core.ViewModels;

namespace Panther.Core.Services
{
    /// <summary>
    /// Snap manager that calculates any moves / resizes based on internal windows and output connectors to the canvas.
    /// </summary>
    public interface ISnapManagerService
    {
        /// <summary>
        /// Gets width in pixel an item should snap to (i.e. both canvas and other windows).
        /// </summary>
        int SnapDistance { get; }

        /// <summary>
        /// Gets the current horizontal snap positions (canvas and other windows).
        /// </summary>
        List<PortablePoint> XSnapLines { get; }

        /// <summary>
        /// Gets the current vertical snap positions (canvas and other windows).
        /// </summary>
        List<PortablePoint> YSnapLines { get; }

        /// <summary>
        /// Gets the delta or distance a move operation or corner resize should apply in order to satisfy a snap condition.
        /// </summary>
        /// <param name="targetItem">Input item to snap.</param>
        /// <param name="offsetCenterX">Horizontal delta request.</param>
        /// <param name="offsetCenterY">Vertical delta request.</param>
        (NumberDistance2 closestHorizontal, NumberDistance2 closestVertical) GetSnapDelta(EditorItemViewModel targetItem, int offsetCenterX, int offsetCenterY);

        /// <summary>
        /// Converts from NumberDistance2 to integer for horizontal and vertical.
        /// </summary>
        (int x, int y) ToDeltaValues(NumberDistance2 closestHorizontal, NumberDistance2 closestVertical);

        /// <summary>
        /// Gets the delta or distance a single edge resize operation should apply in order to a snap condition.
        /// </summary>
        /// <param name="targetItem">Input item to snap.</param>
        /// <param name="direction">The resize direction.</param>
        /// <param name="newThumbPostion">The input thumb delta position.</param>
        /// <param name="resizeEdge">The resize edge to use.</param>
        /// <param name="newItemRect">The input rect of the new item being proposed.</param>
        /// <returns>The horizontal and vertical snap positions.</returns>
        (NumberDistance2 closestHorizontal, NumberDistance2 closestVertical) GetSnapDelta(EditorItemViewModel targetItem, ResizeDirection direction, PortablePoint newThumbPostion, ResizeEdge resizeEdge, PortableRect? newItemRect = null);

        /// <summary>
        /// Gets the delta or distance a single point should apply in order to a snap condition.
        /// </summary>
        /// <param name="targetItem">The primary target item to snap.</param>
        /// <param name="targetPoint">Point target to snap to.</param>
        /// <param name="targetPointWithBezel">Point target with a bezel applied to snap to (used for non-snap offset calculation).</param>
        /// <param name="resizeEdge">The resize edge to use (if required).</param>
        /// <returns>Horizontal and vertical snap deltas.</returns>
        (NumberDistance2 closestHorizontal, NumberDistance2 closestVertical) GetSnapDeltaFromPoint(EditorItemViewModel targetItem, PortablePoint targetPoint, PortablePoint targetPointWithBezel, PortableRect targetRect, ResizeEdge resizeEdge);

        /// <summary>
        /// Regenerate internal snap lines based on a new configuration.
        /// </summary>
        /// <param name="configuration">Configuration to use.</param>
        void GenerateSnapLine(DeviceConfiguration configuration);

        /// <summary>
        /// Temporarily prevent snap service generating internal snap lines.
        /// </summary>
        void SuppendUpdates();

        /// <summary>
        /// Resume snap service regenerating internal snap lines.
        /// </summary>
        /// <param name="placeableItems">New placeable items to regenerate with.</param>
        void ResumeUpdates(IEnumerable<IPlaceableItem> placeableItems);
    }
}
