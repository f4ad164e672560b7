/*
 * Draws a snap guide on a wall canvas by adding two offset lines to the base guide line; each
 * offset line's end follows FromOffset or ToOffset. A change to either offset goes through one
 * shared callback to UpdateLines. When the template is applied, the offset line fields are
 * replaced by the named template children. UpdateLines then sets only the end point along the
 * current orientation.
 */
using Panther.Core.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Panther.WPF.Controls.Wall
{
    [TemplatePart(Name = "ToOffsetLineElement", Type = typeof(Line))]
    [TemplatePart(Name = "FromOffsetLineElement", Type = typeof(Line))]
    public class CanvasSnapLine : CanvasGuideLine
    {
        /// <summary>
        /// Example: setting FromOffset to 40 on a horizontal line calls OffsetChanged, which sets
        /// the from-offset line's X2 to 40.
        /// </summary>
        public static readonly DependencyProperty FromOffsetProperty =
            DependencyProperty.Register("FromOffset", typeof(int), typeof(CanvasSnapLine),
                new PropertyMetadata(0, new PropertyChangedCallback(OffsetChanged)));

        public static readonly DependencyProperty ToOffsetProperty =
            DependencyProperty.Register("ToOffset", typeof(int), typeof(CanvasSnapLine),
                new PropertyMetadata(0, new PropertyChangedCallback(OffsetChanged)));

        /// <summary>
        /// Replacing the brush triggers a new measure and render, but changes made inside the same
        /// brush instance do not trigger a render through this property.
        /// </summary>
        public static readonly DependencyProperty OffsetStrokeProperty =
            DependencyProperty.Register("OffsetStroke", typeof(Brush), typeof(CanvasSnapLine),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender |
                    FrameworkPropertyMetadataOptions.AffectsMeasure |
                    FrameworkPropertyMetadataOptions.SubPropertiesDoNotAffectRender));

        /// <summary>
        /// This property has no change callback, so setting it does not call UpdateLines.
        /// </summary>
        public static readonly DependencyProperty DistanceDisplayUnitProperty =
            DependencyProperty.Register("DistanceDisplayUnit", typeof(string), typeof(CanvasSnapLine),
                new PropertyMetadata(null));

        /// <summary>
        /// Until a template is applied, these detached placeholder lines receive UpdateLines'
        /// writes.
        /// </summary>
        private Line _toOffsetLineElement = new Line();
        private Line _fromOffsetLineElement = new Line();

        public CanvasSnapLine()
        {
            // This makes the default style be looked up for this type rather than for the base
            // guide line.
            DefaultStyleKey = typeof(CanvasSnapLine);
        }

        private static void OffsetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Both offset properties share this static callback, and the virtual call reaches the
            // UpdateLines override below.
            if (d is CanvasGuideLine guideLine)
                guideLine.UpdateLines();
        }

        private Line ToOffsetLineElement { get => _toOffsetLineElement; set => _toOffsetLineElement = value; }
        private Line FromOffsetLineElement { get => _fromOffsetLineElement; set => _fromOffsetLineElement = value; }

        public Brush OffsetStroke
        {
            get => (Brush)GetValue(OffsetStrokeProperty);
            set => SetValue(OffsetStrokeProperty, value);
        }

        public int FromOffset
        {
            get => (int)GetValue(FromOffsetProperty);
            set => SetValue(FromOffsetProperty, value);
        }

        public int ToOffset
        {
            get => (int)GetValue(ToOffsetProperty);
            set => SetValue(ToOffsetProperty, value);
        }

        public string DistanceDisplayUnit
        {
            get => (string)GetValue(DistanceDisplayUnitProperty);
            set => SetValue(DistanceDisplayUnitProperty, value);
        }

        public override void OnApplyTemplate()
        {
            // If the template has no child by this name, or the child is not a Line, `as` yields
            // null and the placeholder is dropped.
            ToOffsetLineElement = GetTemplateChild("ToOffsetLine") as Line;
            FromOffsetLineElement = GetTemplateChild("FromOffsetLine") as Line;
            base.OnApplyTemplate();
        }

        public override void UpdateLines()
        {
            // While the base has no distance line, nothing is changed, including the offset lines.
            if (DistanceLineElement == null)
                return;

            // Example: Vertical with ToOffset 25 and Distance 120 gives a to-offset line Y2 of 25
            // and a distance line Y2 of 120. Any other orientation leaves all three lines
            // unchanged.
            switch (LineOrientation)
            {
                case LineOrientation.Horizontal:
                    FromOffsetLineElement.X2 = FromOffset;
                    ToOffsetLineElement.X2 = ToOffset;
                    DistanceLineElement.X2 = Distance;
                    break;
                case LineOrientation.Vertical:
                    FromOffsetLineElement.Y2 = FromOffset;
                    ToOffsetLineElement.Y2 = ToOffset;
                    DistanceLineElement.Y2 = Distance;
                    break;
            }
        }
    }
}
