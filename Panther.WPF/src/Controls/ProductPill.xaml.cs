/*
 * Defines two WPF controls: a user control that exposes one bindable string, and a content control
 * that slides a templated Border open and shut by animating its width or height. In the sliding
 * panel, OnApplyTemplate must run first. It fetches the Border named PanelLayoutRoot from the
 * template and builds the expand and collapse storyboards from the DesiredPanelSize and Direction
 * values at that moment. Later changes to IsExpanded go through OnIsExpandedChanged, which begins
 * one storyboard and stops the other. Both storyboards target the same element and share one 300
 * ms cubic ease-in-out timing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Controls
{
    /// <summary>
    /// Interaction logic for ProductPill.xaml
    /// </summary>
    public partial class ProductPill : UserControl
    {
        /// <summary>
        /// Registered with no metadata, so the value is null until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty ProductGroupNameProperty =
            DependencyProperty.Register("ProductGroupName", typeof(string), typeof(ProductPill));

        /// <summary>
        /// Bindings and styles set the value through the dependency property directly, not through
        /// this wrapper, so logic added to the setter would be skipped for them.
        /// </summary>
        public string ProductGroupName
        {
            set
            {
                SetValue(ProductGroupNameProperty, value);
            }
            get
            {
                return (string)GetValue(ProductGroupNameProperty);
            }
        }

        public ProductPill()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// IsExpanded is the only property with a change callback. DesiredPanelSize and Direction are
    /// read only when OnApplyTemplate builds the storyboards, so changing them afterwards does not
    /// alter the animations of a template that is already applied.
    /// </summary>
    public class SlidingPanel : ContentControl
    {
        /// <summary>
        /// Both storyboards are null until OnApplyTemplate runs, and they are rebuilt each time the
        /// template is applied.
        /// </summary>
        private System.Windows.Media.Animation.Storyboard AnimationExpand;
        private System.Windows.Media.Animation.Storyboard AnimationCollapse;

        /// <summary>
        /// Pixel size the panel opens to. With the default 0.0 the expand animation runs from 0 to
        /// 0, so the panel only becomes visible without growing.
        /// </summary>
        public static readonly DependencyProperty DesiredPanelSizeProperty =
            DependencyProperty.Register(
                "DesiredPanelSize",
                typeof(double),
                typeof(SlidingPanel),
                new PropertyMetadata(0.0));

        /// <summary>
        /// Defaults to false. Setting it before the template is applied runs no animation, because
        /// the change callback finds no storyboards yet.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register(
                "IsExpanded",
                typeof(bool),
                typeof(SlidingPanel),
                new PropertyMetadata(false, OnIsExpandedChanged));

        public static readonly DependencyProperty DirectionProperty =
            DependencyProperty.Register(
                "Direction",
                typeof(SlidingPanelDirection),
                typeof(SlidingPanel),
                new PropertyMetadata(SlidingPanelDirection.Horizontal));

        public SlidingPanel()
            : base()
        {
            // Makes WPF find the default style, and so the template that holds PanelLayoutRoot, by
            // the SlidingPanel type.
            this.DefaultStyleKey = typeof(SlidingPanel);
        }

        public double DesiredPanelSize
        {
            get { return (double)GetValue(DesiredPanelSizeProperty); }
            set { SetValue(DesiredPanelSizeProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        public SlidingPanelDirection Direction
        {
            get { return (SlidingPanelDirection)GetValue(DirectionProperty); }
            set { SetValue(DirectionProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The template must supply an element named PanelLayoutRoot that is a Border, because
            // the explicit cast throws for any other type.
            this.LayoutRoot = (Border)this.GetTemplateChild("PanelLayoutRoot");

            // Both storyboards use this duration and easing. The collapse also uses this time span
            // as the moment it hides the panel.
            Duration duration = new Duration(TimeSpan.FromMilliseconds(300));
            var cubicEase = new System.Windows.Media.Animation.CubicEase { EasingMode = System.Windows.Media.Animation.EasingMode.EaseInOut };

            this.ApplyExpandAnimation(this.LayoutRoot, cubicEase, duration);
            this.ApplyCollapseAnimation(this.LayoutRoot, cubicEase, duration);
        }

        /// <summary>
        /// Stays null until OnApplyTemplate has run.
        /// </summary>
        public FrameworkElement LayoutRoot { get; private set; }

        /// <summary>
        /// Does nothing until OnApplyTemplate has built both storyboards. Stopping the opposite
        /// storyboard first drops the size and visibility it was holding at its end, so only the
        /// newly begun one drives them.
        /// </summary>
        private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var panel = d as SlidingPanel;
            if (panel == null || panel.AnimationExpand == null || panel.AnimationCollapse == null)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                ((d as SlidingPanel).AnimationCollapse as System.Windows.Media.Animation.Storyboard).Stop();
                ((d as SlidingPanel).AnimationExpand as System.Windows.Media.Animation.Storyboard).Begin();
            }
            else
            {
                ((d as SlidingPanel).AnimationExpand as System.Windows.Media.Animation.Storyboard).Stop();
                ((d as SlidingPanel).AnimationCollapse as System.Windows.Media.Animation.Storyboard).Begin();
            }
        }

        /// <summary>
        /// Builds a storyboard that makes the element visible at once and grows its size along
        /// Direction from a fixed 0 to DesiredPanelSize, as read now. Because From is fixed, each
        /// expand restarts at zero size. For example, with DesiredPanelSize 200 and Horizontal,
        /// Width goes from 0 to 200 over 300 ms and the panel shows from the first frame.
        /// </summary>
        private void ApplyExpandAnimation(FrameworkElement targetControl, System.Windows.Media.Animation.CubicEase ease, Duration duration)
        {
            // storyboard to expand the control
            this.AnimationExpand = new System.Windows.Media.Animation.Storyboard();

            // set the right direction property
            var dblanimation = new System.Windows.Media.Animation.DoubleAnimation()
            {
                EasingFunction = ease,
                Duration = duration,
                From = 0.0,
                To = this.DesiredPanelSize
            };

            System.Windows.Media.Animation.Storyboard.SetTarget(dblanimation, targetControl);
            switch (this.Direction)
            {
                case SlidingPanelDirection.Horizontal:
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(dblanimation, new PropertyPath("(FrameworkElement.Width)"));
                    break;
                case SlidingPanelDirection.Vertical:
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(dblanimation, new PropertyPath("(FrameworkElement.Height)"));
                    break;
            }

            var animationVisibility = new System.Windows.Media.Animation.ObjectAnimationUsingKeyFrames();
            var discrete = new System.Windows.Media.Animation.DiscreteObjectKeyFrame();
            System.Windows.Media.Animation.Storyboard.SetTarget(animationVisibility, targetControl);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(animationVisibility, new PropertyPath("(UIElement.Visibility)"));
            // A key time of zero makes the panel visible before it starts growing, so the growth
            // can be seen.
            discrete.KeyTime = System.Windows.Media.Animation.KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(0));
            discrete.Value = Visibility.Visible;
            animationVisibility.KeyFrames.Add(discrete);

            this.AnimationExpand.Children.Add(animationVisibility);
            this.AnimationExpand.Children.Add(dblanimation);
        }

        /// <summary>
        /// Mirrors the expand storyboard: the size goes from DesiredPanelSize down to 0, and
        /// visibility changes only at the end. With DesiredPanelSize 200 and Vertical, Height
        /// shrinks from 200 to 0 over 300 ms, and then the panel is collapsed.
        /// </summary>
        private void ApplyCollapseAnimation(FrameworkElement targetControl, System.Windows.Media.Animation.CubicEase ease, Duration duration)
        {
            // storyboard to collapse the control
            AnimationCollapse = new System.Windows.Media.Animation.Storyboard();

            // Starting from DesiredPanelSize rather than the current size means each collapse
            // begins at the full size.
            var doubleanimation = new System.Windows.Media.Animation.DoubleAnimation()
            {
                EasingFunction = ease,
                Duration = duration,
                From = this.DesiredPanelSize,
                To = 0
            };

            System.Windows.Media.Animation.Storyboard.SetTarget(doubleanimation, targetControl);
            switch (Direction)
            {
                case SlidingPanelDirection.Horizontal:
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(doubleanimation, new PropertyPath("(FrameworkElement.Width)"));
                    break;
                case SlidingPanelDirection.Vertical:
                    System.Windows.Media.Animation.Storyboard.SetTargetProperty(doubleanimation, new PropertyPath("(FrameworkElement.Height)"));
                    break;
            }

            var animationVisibility = new System.Windows.Media.Animation.ObjectAnimationUsingKeyFrames();
            var discrete = new System.Windows.Media.Animation.DiscreteObjectKeyFrame();

            System.Windows.Media.Animation.Storyboard.SetTarget(animationVisibility, targetControl);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(animationVisibility, new PropertyPath("(UIElement.Visibility)"));
            // A key time equal to the duration keeps the panel visible while it shrinks and
            // collapses it only once the size reaches 0.
            discrete.KeyTime = System.Windows.Media.Animation.KeyTime.FromTimeSpan(duration.TimeSpan);
            discrete.Value = Visibility.Collapsed;
            animationVisibility.KeyFrames.Add(discrete);

            this.AnimationCollapse.Children.Add(animationVisibility);
            this.AnimationCollapse.Children.Add(doubleanimation);
        }
    }
}
