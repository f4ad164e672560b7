/*
 * Gives a placeable item that stands for "no parent". Every size, position, bezel and pixel value
 * reads as 0 and every flag as false. Setters discard writes, so a value read back after a write
 * is still 0. Methods do nothing.
 */
using System.Collections.Generic;
using Panther.Core.ViewModels;

namespace Panther.Core.Model
{
    /// <summary>
    /// The parent of an item that has none (DeviceModel.NoParent): a placeable item of no size at
    /// the origin with no children, whose setters ignore writes.
    /// </summary>
    public class NoParent : IPlaceableItem
    {
        public double EditorTop => 0;
        public double EditorLeft => 0;
        public double EditorWidth => 0;
        public double EditorHeight => 0;
        public double EditorWidthFull => 0;
        public double EditorHeightFull => 0;
        /// <summary>
        /// The empty setters accept a value and drop it, so code that writes to a parent does not
        /// need to check for this placeholder.
        /// </summary>
        public double OldWallXPixelSize { get => 0; set { } }
        public double OldWallYPixelSize { get => 0; set { } }
        public double WallXPixelSize { get => 0; set { } }
        public double WallYPixelSize { get => 0; set { } }
        /// <summary>
        /// Returning false means this object never reacts to wall pixel size messages.
        /// </summary>
        public bool ShouldUpdateWallPixelSize(WallPixelSizeChangingMessage obj) => false;
        public double AspectRatio { get => 0; set { } }
        public double CanvasAspectRatio { get => 0; set { } }
        public void UpdatePixelMode() { }
        public int BezelLeft { get => 0; set { } }
        public int BezelTop { get => 0; set { } }
        public int BezelRight { get => 0; set { } }
        public int BezelBottom { get => 0; set { } }
        public double XPixelSize => 0;
        public double YPixelSize => 0;
        public double CalculatedXPixelSize => 0;
        public double CalculatedYPixelSize => 0;
        public double PhysicalXPixelSize { get => 0; set { } }
        public double PhysicalYPixelSize { get => 0; set { } }
        public int PhysicalBezelTop { get => 0; set { } }
        public int PhysicalBezelBottom { get => 0; set { } }
        public int PhysicalBezelLeft { get => 0; set { } }
        public int PhysicalBezelRight { get => 0; set { } }
        public int Zorder { get => 0; set { } }
        public bool HasPositionError { get => false; set { } }
        /// <summary>
        /// Unlike the numeric members, this reads as null rather than as an empty value.
        /// </summary>
        public PortablePoint InitialDropPoint { get => null; set { } }
        public bool ShouldSnapToBezel => false;
        public void CaptureAspectRatio() { }
        public bool IsLocked { get => false; set { } }
        public bool IsVisible { get => false; set { } }
        /// <summary>
        /// Walking up from an item whose parent is this object stops at null.
        /// </summary>
        public IPlaceableItem Parent { get => null; set { } }
        /// <summary>
        /// Unlike every other member, this is a real mutable list, one per instance. Items added to
        /// it are kept.
        /// </summary>
        public List<IPlaceableItem> Children { get; set; } = new List<IPlaceableItem>();
        /// <summary>
        /// Both flags stay false even if items are added to Children.
        /// </summary>
        public bool IsChild => false;
        public bool IsParent => false;
        public bool IsVisualDirty { get => false; set { } }
        public int CanvasCenterX { get => 0; set { } }
        public int CanvasCenterY { get => 0; set { } }
        public int CanvasLeft => 0;
        public int CanvasTop => 0;
        public int CanvasRight => 0;
        public int CanvasBottom => 0;
        public int CanvasWidth { get => 0; set { } }
        public int CanvasHeight { get => 0; set { } }
        public int CanvasRotation { get => 0; set { } }
        public int CanvasBezelBottom => 0;
        public int CanvasBezelLeft => 0;
        public int CanvasBezelRight => 0;
        public int CanvasBezelTop => 0;
    }
}
