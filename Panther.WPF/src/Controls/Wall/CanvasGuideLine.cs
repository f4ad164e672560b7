/*
 * Keeps a template Line's end point in step with the Distance property. Each new Distance is first
 * coerced to be non-negative and then passed through the changed callback to UpdateLines, which
 * writes it to X2 for horizontal lines or Y2 for vertical ones. OnApplyTemplate finds the line in
 * the template and calls UpdateLines so the current Distance is applied once the template exists.
 * DistanceStroke and GuideLineThickness are only stored here as dependency properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Panther.Core.Model;

namespace Panther.WPF.Controls.Wall;

/// <summary>
/// Control that draws a guide line whose length follows Distance, horizontally or vertically depending on LineOrientation.
/// </summary>
[TemplatePart(Name = "DistanceLineElement", Type = typeof(Line))]
public class CanvasGuideLine : Control
{
    #region props
    /// <summary>
    /// Defaults to Horizontal; UpdateLines reads it to choose which end coordinate receives
    /// Distance.
    /// </summary>
    public static readonly DependencyProperty LineOrientationProperty =
        DependencyProperty.Register("LineOrientation", typeof(LineOrientation), typeof(CanvasGuideLine),
            new() { DefaultValue = LineOrientation.Horizontal });

    /// <summary>
    /// Coercion runs before the changed callback, so UpdateLines sees the clamped value: setting -5
    /// stores 0 and moves the line end to 0.
    /// </summary>
    public static readonly DependencyProperty DistanceProperty =
        DependencyProperty.Register("Distance", typeof(double), typeof(CanvasGuideLine),
            new() { DefaultValue = (double)0, PropertyChangedCallback = DistanceChanged, CoerceValueCallback = CoerceDistance });

    /// <summary>
    /// Replacing the brush triggers measure and render, but changes inside the same brush do not
    /// trigger render.
    /// </summary>
    public static readonly DependencyProperty DistanceStrokeProperty =
        DependencyProperty.Register("DistanceStroke", typeof(Brush), typeof(CanvasGuideLine),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure |
                                                FrameworkPropertyMetadataOptions.AffectsRender |
                                                FrameworkPropertyMetadataOptions.SubPropertiesDoNotAffectRender));

    public static readonly DependencyProperty GuideLineThicknessProperty =
        DependencyProperty.Register("GuideLineThickness", typeof(double), typeof(CanvasGuideLine),
            new PropertyMetadata(0d));

    /// <summary>
    /// Starts as a detached Line so UpdateLines has a target before any template is applied.
    /// </summary>
    private Line _distanceLineElement = new();
    /// <summary>
    /// Holds the last value passed to coercion before clamping, so it can be negative.
    /// </summary>
    private double _actualDistance;
    #endregion
    #region Constructors

    public CanvasGuideLine()
    {
        DefaultStyleKey = typeof(CanvasGuideLine);
    }

    private static object CoerceDistance(DependencyObject d, object baseValue)
    {
        return (d as CanvasGuideLine)?.UpdateCoerceDistance((double)baseValue);
    }

    /// <summary>
    /// Negatives become zero and other values pass through unchanged: -3 returns 0, while 12.5
    /// returns 12.5.
    /// </summary>
    public double UpdateCoerceDistance(double newValue)
    {
        _actualDistance = newValue;

        if (_actualDistance < 0)
            return 0;

        return _actualDistance;
    }
    #endregion
    #region Events and EventHandlers

    private static void DistanceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is CanvasGuideLine guideLine)
            guideLine.UpdateLines();
    }

    public virtual void UpdateLines()
    {
        // The "as" cast in OnApplyTemplate gives null when the template has no matching Line, and
        // this check then skips the update.
        if (DistanceLineElement == null)
            return;
        
        // Only the end coordinate along the chosen axis changes; the start point and the other
        // coordinate keep their template values.
        switch (LineOrientation)
        {
            case LineOrientation.Horizontal:
                DistanceLineElement.X2 = Distance;
                break;
            case LineOrientation.Vertical:
                DistanceLineElement.Y2 = Distance;
                break;
        }
    }

    #endregion
    #region Public Properties
    public Line DistanceLineElement
    {
        get => _distanceLineElement;
        set => _distanceLineElement = value;
    }

    public Brush DistanceStroke
    {
        get => (Brush)GetValue(DistanceStrokeProperty);
        set => SetValue(DistanceStrokeProperty, value);
    }

    public LineOrientation LineOrientation
    {
        get => (LineOrientation)GetValue(LineOrientationProperty);
        set => SetValue(LineOrientationProperty, value);
    }

    public double Distance
    {
        get => (double)GetValue(DistanceProperty);
        set => SetValue(DistanceProperty, value);
    }

    /// <summary>
    /// Lets XAML give the thickness with units such as "12pt", which are converted to
    /// device-independent pixels.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(LengthConverter))]
    public double GuideLineThickness
    {
        get => (double)GetValue(GuideLineThicknessProperty);
        set => SetValue(GuideLineThicknessProperty, value);
    }
    #endregion

    public override void OnApplyTemplate()
    {
        DistanceLineElement = GetTemplateChild("DistanceLine") as Line;

        // Applies a Distance that was set before the template part existed.
        UpdateLines();

        base.OnApplyTemplate();
    }
}
