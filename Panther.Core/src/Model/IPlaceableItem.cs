/*
 * Contract for an item placed on the canvas and drawn in the editor. It gathers editor-space
 * geometry, wall pixel sizes with a second settable "Old" pair, two sets of bezel margins
 * (editable and Physical*), z-order, lock and visibility flags, and a parent/children tree.
 * ShouldUpdateWallPixelSize receives the wall pixel size change message, so each implementation
 * decides for itself whether that change applies to it.
 */
using Panther.Core.Model.Animations;
using Panther.Core.ViewModels;
using System.Collections.Generic;

namespace Panther.Core.Model
{
    public interface IPlaceableItem : ICanvasPosition
    {
        [ApiPropertyIgnore]
        double EditorTop { get; }
        [ApiPropertyIgnore]
        double EditorLeft { get; }
        [ApiPropertyIgnore]
        double EditorWidth { get; }
        [ApiPropertyIgnore]
        double EditorHeight { get; }
        /// <summary>
        /// The "Full" editor sizes are separate get-only values next to EditorWidth and
        /// EditorHeight.
        /// </summary>
        [ApiPropertyIgnore]
        double EditorWidthFull { get; }
        [ApiPropertyIgnore]
        double EditorHeightFull { get; }

        [ApiPropertyIgnore]
        double OldWallXPixelSize { get; set; }

        [ApiPropertyIgnore]
        double OldWallYPixelSize { get; set; }
        [JsonReferenceIgnore]
        double WallXPixelSize { get; set; }
        double WallYPixelSize { get; set; }
        /// <summary>
        /// Returns a bool for each message; nothing in the interface fixes which items answer true.
        /// </summary>
        [ApiPropertyIgnore]
        bool ShouldUpdateWallPixelSize(WallPixelSizeChangingMessage obj);
        double AspectRatio { get; set; }
        double CanvasAspectRatio { get; set; }
        void UpdatePixelMode();
        int BezelLeft { get; set; }
        int BezelTop { get; set; }
        int BezelRight { get; set; }
        int BezelBottom { get; set; }
        /// <summary>
        /// XPixelSize, YPixelSize and the Calculated pair are get-only, so each implementation
        /// works them out; only the Physical pair can be set.
        /// </summary>
        [ApiPropertyIgnore]
        double XPixelSize { get; }
        [ApiPropertyIgnore]
        double YPixelSize { get; }
        double CalculatedXPixelSize { get; }
        double CalculatedYPixelSize { get; }
        double PhysicalXPixelSize { get; set; }
        double PhysicalYPixelSize { get; set; }
        /// <summary>
        /// A second set of int bezel sizes, kept apart from BezelLeft through BezelBottom.
        /// </summary>
        int PhysicalBezelTop { get; set; }
        int PhysicalBezelBottom { get; set; }
        int PhysicalBezelLeft { get; set; }
        int PhysicalBezelRight { get; set; }
        [ApiPropertyIgnore]
        int Zorder { get; set; }
        [ApiPropertyIgnore]
        [JsonReferenceIgnore]
        bool HasPositionError { get; set; }
        [JsonReferenceIgnore]
        PortablePoint InitialDropPoint { get; set; }
        [ApiPropertyIgnore]
        bool ShouldSnapToBezel { get; }
        /// <summary>
        /// Method paired with the settable AspectRatio property.
        /// </summary>
        void CaptureAspectRatio();
        [ApiPropertyIgnore]
        bool IsLocked { get; set; }
        [ApiPropertyIgnore]
        bool IsVisible { get; set; }
        /// <summary>
        /// Parent and Children are set separately, so nothing here keeps the two links in step; an
        /// implementation or caller must do that.
        /// </summary>
        [ApiPropertyIgnore]
        [JsonReferenceIgnore]
        IPlaceableItem Parent { get; set; }
        [ApiPropertyIgnore]
        List<IPlaceableItem> Children { get; set; }
        [ApiPropertyIgnore]
        bool IsChild { get; }
        [ApiPropertyIgnore]
        bool IsParent { get; }
        [JsonReferenceIgnore]
        bool IsVisualDirty { get; set; }
    }
}
