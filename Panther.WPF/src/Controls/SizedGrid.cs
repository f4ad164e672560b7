/*
 * Copies the grid's rendered size into BindableWidth and BindableHeight on each SizeChanged while
 * AutoSize is true. Each dimension is rounded up to a whole number and then raised to its minimum
 * if it is lower. When AutoSize is false, the two properties keep whatever value was last written
 * to them.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Controls;

public class SizedGrid : Grid
{
	public SizedGrid()
	{
        this.SizeChanged += SizedGrid_SizeChanged;
	}

	private void SizedGrid_SizeChanged(object sender, SizeChangedEventArgs e)
	{
		if (AutoSize)
		{
            // For example, a width of 120.3 with MinBindableWidth 150 gives 121 and then 150,
            // while a width of 200.1 gives 201.
            BindableWidth = Math.Max(Math.Ceiling(e.NewSize.Width), MinBindableWidth);
            BindableHeight = Math.Max(Math.Ceiling(e.NewSize.Height), MinBindableHeight);
        }
	}

    public static readonly DependencyProperty BindableWidthProperty = DependencyProperty.Register("BindableWidth", typeof(double), typeof(SizedGrid), new PropertyMetadata(0.0));
    public double BindableWidth
    {
        get => (double)GetValue(BindableWidthProperty);
        set => SetValue(BindableWidthProperty, value);
    }

    public static readonly DependencyProperty BindableHeightProperty = DependencyProperty.Register("BindableHeight", typeof(double), typeof(SizedGrid), new PropertyMetadata(0.0));
    public double BindableHeight
    {
        get => (double)GetValue(BindableHeightProperty);
        set => SetValue(BindableHeightProperty, value);
    }

	/// <summary>
	/// Changing a minimum has no effect until the next size change.
	/// </summary>
	public static readonly DependencyProperty MinBindableWidthProperty = DependencyProperty.Register("MinBindableWidth", typeof(double), typeof(SizedGrid), new PropertyMetadata(0.0));
	public double MinBindableWidth
	{
		get => (double)GetValue(MinBindableWidthProperty);
		set => SetValue(MinBindableWidthProperty, value);
	}
    
	public static readonly DependencyProperty MinBindableHeightProperty = DependencyProperty.Register("MinBindableHeight", typeof(double), typeof(SizedGrid), new PropertyMetadata(0.0));
    public double MinBindableHeight
    {
        get => (double)GetValue(MinBindableHeightProperty);
        set => SetValue(MinBindableHeightProperty, value);
    }

    /// <summary>
    /// Defaults to true, so the size is copied unless AutoSize is switched off.
    /// </summary>
    public static readonly DependencyProperty AutoSizeProperty = DependencyProperty.Register("AutoSize", typeof(bool), typeof(SizedGrid), new PropertyMetadata(true));

    public bool AutoSize
    {
        get => (bool)GetValue(AutoSizeProperty);
        set => SetValue(AutoSizeProperty, value);
    }
}
