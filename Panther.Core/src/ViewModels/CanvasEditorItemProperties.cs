/*
 * Converts between an item's center-based canvas position and the edge, size and snap values an
 * editor reads and writes by property name. GetValue subtracts half the size and the bezel from
 * the center to get an edge, and SetValue adds them back, so a read value written back leaves the
 * center unchanged.
 */
using System;
using Panther.Core.Model;

namespace Panther.Core.ViewModels
{
    public class CanvasEditorItemProperties : IEditorItemProperty
    {
        public int GetValue(IPlaceableItem item, string propertyName)
        {
            // Any unrecognized property name returns Int32.MinValue.
            var value = Int32.MinValue;

            switch (propertyName)
            {
                case "EditorTop":
                    // Example: center 100, height 40, bezel 5 gives top 100 - 20 - 5 = 75; odd
                    // sizes halve with truncation.
                    value = item.CanvasCenterY - item.CanvasHeight / 2 - item.BezelTop;
                    break;
                case "EditorLeft":
                    value = item.CanvasCenterX - item.CanvasWidth / 2 - item.BezelLeft;
                    break;
                case "EditorWidth":
                    value = item.CanvasWidth;
                    break;
                case "EditorWidthFull":
                    value = item.CanvasWidth;
                    break;
                case "EditorHeight":
                    value = item.CanvasHeight;
                    break;
                case "EditorHeightFull":
                    value = item.CanvasHeight;
                    break;
                case "SnapDistance":
                    value = 50;
                    break;
            }

            return value;
        }

        public void SetValue(IPlaceableItem item, int newValue, string propertyName)
        {
            switch(propertyName)
            {
                // Uses the current height, so when changing both, set height first to land the top
                // exactly.
                case "EditorTop":
                    item.CanvasCenterY = newValue + item.CanvasHeight / 2 + item.BezelTop;
                    break;
                case "EditorLeft":
                    item.CanvasCenterX = newValue + item.CanvasWidth / 2 + item.BezelLeft;
                    break;
                // Resizing keeps the center fixed, so both edges move; Full variants and
                // SnapDistance are read-only.
                case "EditorWidth":
                    item.CanvasWidth = newValue;
                    break;
                case "EditorHeight":
                    item.CanvasHeight = newValue;
                    break;
            }
        }
    }
}
