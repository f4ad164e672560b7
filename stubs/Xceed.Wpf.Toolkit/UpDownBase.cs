// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit, not served here): the common part of DoubleUpDown and TimeSpanUpDown.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// A text box (template part PART_TextBox) inside a ButtonSpinner (PART_Spinner). The spinner, the arrow keys and
    /// the mouse wheel call <see cref="OnIncrement"/>/<see cref="OnDecrement"/>; typed text is parsed on Enter or when
    /// focus leaves, and text that does not parse is put back to the current value.
    /// </summary>
    public abstract class UpDownBase<T> : Control
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(T), typeof(UpDownBase<T>),
                new FrameworkPropertyMetadata(default(T), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    (d, e) => ((UpDownBase<T>)d).OnValueChanged(), (d, v) => ((UpDownBase<T>)d).CoerceValue((T)v)));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register(nameof(Text), typeof(string), typeof(UpDownBase<T>), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(UpDownBase<T>), new PropertyMetadata(false));

        private TextBox _textBox;
        private ButtonSpinner _spinner;

        public T Value
        {
            get => (T)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        protected TextBox TextBox => _textBox;

        public override void OnApplyTemplate()
        {
            if (_textBox != null)
            {
                _textBox.LostKeyboardFocus -= TextBox_LostKeyboardFocus;
                _textBox.PreviewKeyDown -= TextBox_PreviewKeyDown;
            }
            if (_spinner != null)
            {
                _spinner.Spin -= Spinner_Spin;
            }
            base.OnApplyTemplate();
            _textBox = GetTemplateChild("PART_TextBox") as TextBox;
            _spinner = GetTemplateChild("PART_Spinner") as ButtonSpinner;
            if (_textBox != null)
            {
                _textBox.LostKeyboardFocus += TextBox_LostKeyboardFocus;
                _textBox.PreviewKeyDown += TextBox_PreviewKeyDown;
            }
            if (_spinner != null)
            {
                _spinner.Spin += Spinner_Spin;
            }
            SyncText();
        }

        protected abstract void OnIncrement();

        protected abstract void OnDecrement();

        protected abstract bool TryParse(string text, out T value);

        protected abstract string Format(T value);

        protected virtual T CoerceValue(T value) => value;

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!IsReadOnly && IsKeyboardFocusWithin)
            {
                Spin(e.Delta > 0);
                e.Handled = true;
            }
        }

        private void OnValueChanged()
        {
            SyncText();
        }

        private void SyncText()
        {
            Text = Format(Value);
            if (_textBox != null && _textBox.Text != Text)
            {
                var caret = _textBox.CaretIndex;
                _textBox.Text = Text;
                _textBox.CaretIndex = Math.Min(caret, Text.Length);
            }
        }

        private void CommitText()
        {
            if (_textBox == null)
            {
                return;
            }
            if (TryParse(_textBox.Text, out var value))
            {
                SetCurrentValue(ValueProperty, value);
            }
            SyncText();
        }

        private void Spin(bool increase)
        {
            CommitText();
            if (increase)
            {
                OnIncrement();
            }
            else
            {
                OnDecrement();
            }
        }

        private void Spinner_Spin(object sender, SpinEventArgs e)
        {
            if (!IsReadOnly)
            {
                Spin(e.Direction == SpinDirection.Increase);
            }
        }

        private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e) => CommitText();

        private void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    CommitText();
                    e.Handled = true;
                    break;
                case Key.Up when !IsReadOnly:
                    Spin(true);
                    e.Handled = true;
                    break;
                case Key.Down when !IsReadOnly:
                    Spin(false);
                    e.Handled = true;
                    break;
            }
        }
    }
}
