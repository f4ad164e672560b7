/*
 * Displays a bubble of buttons tied to Window model objects and drives its look through visual
 * states. IsHighlighted, IsExpanded and IsActive each call GotoState when they change. GotoState
 * picks one state per visual-state group and raises the enclosing ListBoxItem when the bubble is
 * expanded. Setting VideoSource after the control has loaded plays a blink animation on the button
 * named after the window's number. OnApplyTemplate also calls GotoState, so the initial property
 * values are applied once the template exists.
 */
using Panther.Core.Model;
using Panther.WPF.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Window = Panther.Core.Model.Window;
using Storyboard = System.Windows.Media.Animation.Storyboard;

namespace Panther.WPF.Views
{
	public partial class WindowBubbleView : UserControl
	{
		public static readonly DependencyProperty VideoSourceProperty = DependencyProperty.Register(nameof(VideoSource), typeof(Window), typeof(WindowBubbleView), new PropertyMetadata(null, VideoSourceChanged));
		public static readonly DependencyProperty IsHighlightedProperty = DependencyProperty.Register(nameof(IsHighlighted), typeof(bool), typeof(WindowBubbleView), new PropertyMetadata(false, IsHighlightedChanged));
		public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(nameof(IsExpanded), typeof(bool), typeof(WindowBubbleView), new PropertyMetadata(false, IsExpandedChanged));
		/// <summary>
		/// IsActive defaults to true, unlike the other two flags, so a new bubble starts in the
		/// Active state.
		/// </summary>
		public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(WindowBubbleView), new PropertyMetadata(true, IsActiveChanged));

		public Window VideoSource
		{
			get => (Window)GetValue(VideoSourceProperty);
			set => SetValue(VideoSourceProperty, value);
		}

		private static void VideoSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as WindowBubbleView).VideoSourceChanged(e.NewValue as Window);
		}

		private void VideoSourceChanged(Window w)
		{
			// Changes made before the control has loaded play no animation.
			if (!IsLoaded)
				return;
			// The button is found by a name built from the window number; for example, Number 3
			// resolves the element named "Button3".
			var b = this.FindName($"Button{w.Number}") as Button;
			// The storyboard comes from the button's template resources. Begin is passed the
			// template so that elements named inside the template can be resolved as animation
			// targets.
			var storyboard = b.Template!.Resources["BlinkStoryboard"] as Storyboard;
			storyboard.Begin(b, b.Template);
		}

		public bool IsHighlighted
		{
			get => (bool)GetValue(IsHighlightedProperty);
			set => SetValue(IsHighlightedProperty, value);
		}

		private static void IsHighlightedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as WindowBubbleView).GotoState();
		}

		public bool IsExpanded
		{
			get => (bool)GetValue(IsExpandedProperty);
			set => SetValue(IsExpandedProperty, value);
		}

		private static void IsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as WindowBubbleView).GotoState();
		}

		public bool IsActive
		{
			get => (bool)GetValue(IsActiveProperty);
			set => SetValue(IsActiveProperty, value);
		}

		private static void IsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as WindowBubbleView).GotoState();
		}

		public WindowBubbleView()
		{
			InitializeComponent();
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			GotoState();
		}

		public void GotoState()
		{
			// Each of the three calls picks one state from a separate group; true asks for
			// animated transitions between states.
			VisualStateManager.GoToState(this, IsHighlighted ? nameof(Highlighted) : nameof(Normal), true);
			VisualStateManager.GoToState(this, IsExpanded ? nameof(Large) : nameof(Small), true);
			VisualStateManager.GoToState(this, IsActive ? nameof(Active) : nameof(Inactive), true);
			// An expanded bubble gives its ListBoxItem ZIndex 1 over siblings at 0, so the
			// enlarged bubble draws above its neighbours.
			this.FindVisualParent<ListBoxItem>().SetValue(Panel.ZIndexProperty, IsExpanded ? 1 : 0);
		}
	}
}
