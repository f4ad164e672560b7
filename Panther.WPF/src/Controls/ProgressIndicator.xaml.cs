/*
 * Slides the Rectangle element across the Canvas element while IsBusy is true, animating its
 * Canvas.Left from -200 to the canvas width over 2000 ms and repeating forever. The constructor
 * builds a single storyboard holding a single animation. The IsBusy change callback starts or
 * stops that storyboard. Render-size changes update the end point and restart the storyboard if it
 * is running.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Panther.WPF.Controls;

public partial class ProgressIndicator : UserControl {

    private Storyboard storyboard = new();
    private DoubleAnimation animation = new();

    public static readonly DependencyProperty IsBusyProperty =
        DependencyProperty.Register("IsBusy", typeof(bool), typeof(ProgressIndicator),
        new PropertyMetadata(false, new PropertyChangedCallback(OnIsBusyChanged)));

    public ProgressIndicator() {
        this.InitializeComponent();
        this.storyboard.RepeatBehavior = RepeatBehavior.Forever;
        this.animation.Duration = new Duration(
            TimeSpan.FromMilliseconds(2000));
        this.animation.From = -200;
        // Before the first layout pass ActualWidth is 0, so the real end point is only set once
        // OnRenderSizeChanged runs.
        this.animation.To = this.Canvas.ActualWidth;
        Storyboard.SetTarget(this.animation, this.Rectangle);
        Storyboard.SetTargetProperty(this.animation,
            (PropertyPath)new PropertyPathConverter().ConvertFromString("(Canvas.Left)"));
        this.storyboard.Children.Add(this.animation);
    }

    public bool IsBusy {
        get { return (bool)GetValue(IsBusyProperty); }
        set { SetValue(IsBusyProperty, value); }
    }

    private static void OnIsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        var progress = (d as ProgressIndicator);
        if (progress == null)
            return;
        if ((bool)e.NewValue)
            progress.storyboard.Begin();
        else
            progress.storyboard.Stop();
    }

    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo) {
        base.OnRenderSizeChanged(sizeInfo);
        this.animation.To = this.Canvas.ActualWidth;
        if (this.IsBusy) {
            // Stopping and beginning again makes the running storyboard use the new To value.
            this.storyboard.Stop();
            this.storyboard.Begin();
        }
    }
}
