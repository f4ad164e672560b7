/*
 * Changes an editor item's position and size: set or resize the box, move it to a canvas centre
 * with optional snap lines, move it along one axis, set single edges or sizes, or match another
 * item's size.
 */
using Panther.Core.Model;
using Panther.Core.ViewModels;
using System;

namespace Panther.Core.Services
{
    public interface IEditorItemService
    {
        void SetSize(EditorItemViewModel item, double left, double top, double width, double height);
        /// <summary>
        /// getAnchorNow takes a string and two doubles and returns a point, so the anchor is looked
        /// up while the resize runs.
        /// </summary>
        void ReSize(EditorItemViewModel item, PortablePoint startAnchor, Func<string, double, double, PortablePoint> getAnchorNow, double newWidth, double newHeight, string thumbName, NumberDistance2 closestHorizontal, NumberDistance2 closestVertical);
        /// <summary>
        /// Both snap lines default to null and both flags to false, so a call with only coordinates
        /// passes no snap lines.
        /// </summary>
        void Move(EditorItemViewModel item, int newCanvasCenterX, int newCanvasCenterY, NumberDistance2 closestHorizontal = null, NumberDistance2 closestVertical = null, bool onlyAddexactlyMatch = false, bool autoRemoveSnapLine = false);
        void MoveHorizontal(EditorItemViewModel item, int newCanvasCenterX);
        void MoveVertical(EditorItemViewModel item, int newCanvasCenterY);
        void SetWidth(EditorItemViewModel item, double width);
        void SetHeight(EditorItemViewModel item, double height);
        /// <summary>
        /// includeBezels defaults to true for SetLeft and SetTop.
        /// </summary>
        void SetLeft(EditorItemViewModel item, double left, bool includeBezels = true);
        void SetTop(EditorItemViewModel item, double top, bool includeBezels = true);
        /// <summary>
        /// Canvas sizes are ints, while SetWidth and SetHeight take doubles; maintainAspectRatio
        /// has no default and must be passed.
        /// </summary>
        void SetCanvasWidth(EditorItemViewModel item, int width, bool maintainAspectRatio);
        void SetCanvasHeight(EditorItemViewModel item, int height, bool maintainAspectRatio);
        void MatchSize(EditorItemViewModel item, EditorItemViewModel referenceItem);
    }
}
