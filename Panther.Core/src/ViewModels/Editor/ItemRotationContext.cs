/*
 * A state-machine context for resizing a rotated editor item. Create stores the item and enters
 * the first-quadrant rotation state. The three sizing methods pass their arguments unchanged to
 * whichever state is current, so the resize geometry depends on that state. Create is where the
 * first state is entered, so it runs before any sizing call.
 */
using MvvmCross;
using Panther.Core.Contexts;
using Panther.Core.Model;
using Panther.Core.Services;

namespace Panther.Core.ViewModels.Editor
{
    public class ItemRotationContext : ContextBase<ItemRotationStateBase>
    {
        public void Create(EditorItemViewModel item)
        {
            Item = item;
            ChangeState(new ItemRotationStateQuadrant1(this), "Create");
        }

        public EditorItemViewModel Item { get; private set; }

        public virtual (double NewWidth, double NewHeight, double newLeft, double newTop) GetInitialSizeDimensions(double horizontalChange, double verticalChange, PortablePoint rotatedDragDelta, PortablePoint scaleTransform, string thumbName)
        {
            return State.GetInitialSizeDimensions(horizontalChange, verticalChange, rotatedDragDelta, scaleTransform, thumbName);
        }

        /// <summary>
        /// newWidth and newHeight are passed by ref, so the current state can adjust them in place
        /// while also returning a SnapResult.
        /// </summary>
        public SnapResult GetSnapDimensions(ref double newWidth, ref double newHeight, PortablePoint newThumbPostion, PortablePoint newThumbPostionBezel, TransformableRect itemTRect, PortablePoint thumbMultiplier, PortableTransformablePoint dragDelta, double vDeltaPixel, double hDeltaPixel, ResizeEdge resizeEdge)
        {
            return State.GetSnapDimensions(ref newWidth, ref newHeight, newThumbPostion, newThumbPostionBezel, itemTRect, thumbMultiplier, dragDelta, vDeltaPixel, hDeltaPixel, resizeEdge);
        }

        /// <summary>
        /// Returns nothing; the state writes the ratio-kept size back through the ref width and
        /// height.
        /// </summary>
        public void GetMaintainRatioDimensions(ref double newWidth, ref double newHeight, bool isCornerThumb, PortablePoint rotatedDragDelta)
        {
            State.GetMaintainRatioDimensions(ref newWidth, ref newHeight, isCornerThumb, rotatedDragDelta);
        }
    }
}
