// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit, not served here): ButtonSpinner, the base of the project's CustomButtonSpinner.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Xceed.Wpf.Toolkit
{
    public enum SpinDirection
    {
        Increase,
        Decrease
    }

    public class SpinEventArgs : RoutedEventArgs
    {
        public SpinEventArgs(RoutedEvent routedEvent, SpinDirection direction) : base(routedEvent)
        {
            Direction = direction;
        }

        public SpinDirection Direction { get; }
    }

    /// <summary>
    /// Content with an up and a down repeat button (template parts PART_IncreaseButton and PART_DecreaseButton); a
    /// press raises <see cref="Spin"/> with its direction.
    /// </summary>
    public class ButtonSpinner : ContentControl
    {
        public static readonly RoutedEvent SpinEvent =
            EventManager.RegisterRoutedEvent(nameof(Spin), RoutingStrategy.Bubble, typeof(EventHandler<SpinEventArgs>), typeof(ButtonSpinner));

        public static readonly DependencyProperty AllowSpinProperty =
            DependencyProperty.Register(nameof(AllowSpin), typeof(bool), typeof(ButtonSpinner), new PropertyMetadata(true));

        public static readonly DependencyProperty ShowButtonSpinnerProperty =
            DependencyProperty.Register(nameof(ShowButtonSpinner), typeof(bool), typeof(ButtonSpinner), new PropertyMetadata(true));

        private ButtonBase _increaseButton;
        private ButtonBase _decreaseButton;

        static ButtonSpinner()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ButtonSpinner), new FrameworkPropertyMetadata(typeof(ButtonSpinner)));
        }

        public event EventHandler<SpinEventArgs> Spin
        {
            add => AddHandler(SpinEvent, value);
            remove => RemoveHandler(SpinEvent, value);
        }

        public bool AllowSpin
        {
            get => (bool)GetValue(AllowSpinProperty);
            set => SetValue(AllowSpinProperty, value);
        }

        public bool ShowButtonSpinner
        {
            get => (bool)GetValue(ShowButtonSpinnerProperty);
            set => SetValue(ShowButtonSpinnerProperty, value);
        }

        public override void OnApplyTemplate()
        {
            if (_increaseButton != null)
            {
                _increaseButton.Click -= IncreaseButton_Click;
            }
            if (_decreaseButton != null)
            {
                _decreaseButton.Click -= DecreaseButton_Click;
            }
            base.OnApplyTemplate();
            _increaseButton = GetTemplateChild("PART_IncreaseButton") as ButtonBase;
            _decreaseButton = GetTemplateChild("PART_DecreaseButton") as ButtonBase;
            if (_increaseButton != null)
            {
                _increaseButton.Click += IncreaseButton_Click;
            }
            if (_decreaseButton != null)
            {
                _decreaseButton.Click += DecreaseButton_Click;
            }
        }

        private void IncreaseButton_Click(object sender, RoutedEventArgs e) => OnSpin(SpinDirection.Increase);

        private void DecreaseButton_Click(object sender, RoutedEventArgs e) => OnSpin(SpinDirection.Decrease);

        protected virtual void OnSpin(SpinDirection direction)
        {
            if (AllowSpin)
            {
                RaiseEvent(new SpinEventArgs(SpinEvent, direction));
            }
        }
    }
}
