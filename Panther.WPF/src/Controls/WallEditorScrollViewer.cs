/*
 * Scroll viewer with two Thickness properties, HorizontalScrollbarMargin and
 * VerticalScrollbarMargin. Each can also be set one side at a time through four double properties.
 * Changing any of the four horizontal doubles runs OnHorizontalMarginChanged, which rebuilds
 * HorizontalScrollbarMargin from all four current values, and the vertical group works the same
 * way through OnVerticalMarginChanged. Data flows one way only: setting a Thickness directly does
 * not update its doubles, and the next change to any of them overwrites that Thickness.
 */
using System.Windows;
using System.Windows.Controls;

namespace Panther.WPF.Controls
{
    public class WallEditorScrollViewer : ScrollViewer
    {
        /// <summary>
        /// Combined horizontal margin, all zeros by default. It has no change callback, so values
        /// written here never reach the four HorizontalMargin doubles.
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollbarMarginProperty =
            DependencyProperty.Register(
                "HorizontalScrollbarMargin",
                typeof(Thickness),
                typeof(WallEditorScrollViewer),
                new PropertyMetadata(new Thickness(0, 0, 0, 0)));

        /// <summary>
        /// All four horizontal sides share OnHorizontalMarginChanged, so changing any one rebuilds
        /// the whole Thickness.
        /// </summary>
        public static readonly DependencyProperty HorizontalMarginLeftProperty =
            DependencyProperty.Register(
                "HorizontalMarginLeft",
                typeof(double),
                typeof(WallEditorScrollViewer),
                new PropertyMetadata(0.0, OnHorizontalMarginChanged));
        public static readonly DependencyProperty HorizontalMarginRightProperty =
            DependencyProperty.Register(
                "HorizontalMarginRight",
                typeof(double),
                typeof(WallEditorScrollViewer),
                new PropertyMetadata(0.0, OnHorizontalMarginChanged));

        public static readonly DependencyProperty HorizontalMarginTopProperty =
            DependencyProperty.Register(
                "HorizontalMarginTop",
                typeof(double),
                typeof(WallEditorScrollViewer),
                new PropertyMetadata(0.0, OnHorizontalMarginChanged));

        public static readonly DependencyProperty HorizontalMarginBottomProperty =
            DependencyProperty.Register(
                "HorizontalMarginBottom",
                typeof(double),
                typeof(WallEditorScrollViewer),
                new PropertyMetadata(0.0, OnHorizontalMarginChanged));

        /// <summary>
        /// CLR wrapper only; XAML and bindings set the dependency property directly, so logic added
        /// to these accessors would be skipped.
        /// </summary>
        public Thickness HorizontalScrollbarMargin
        {
            get => (Thickness)GetValue(HorizontalScrollbarMarginProperty);
            set => SetValue(HorizontalScrollbarMarginProperty, value);
        }
        public double HorizontalMarginLeft
        {
            get => (double)GetValue(HorizontalMarginLeftProperty);
            set => SetValue(HorizontalMarginLeftProperty, value);
        }

        public double HorizontalMarginRight
        {
            get => (double)GetValue(HorizontalMarginRightProperty);
            set => SetValue(HorizontalMarginRightProperty, value);
        }

        public double HorizontalMarginTop
        {
            get => (double)GetValue(HorizontalMarginTopProperty);
            set => SetValue(HorizontalMarginTopProperty, value);
        }

        public double HorizontalMarginBottom
        {
            get => (double)GetValue(HorizontalMarginBottomProperty);
            set => SetValue(HorizontalMarginBottomProperty, value);
        }

        /// <summary>
        /// Combined vertical margin, with the same rules as HorizontalScrollbarMargin: all zeros by
        /// default, no callback, and overwritten whenever a VerticalMargin double changes.
        /// </summary>
        public static readonly DependencyProperty VerticalScrollbarMarginProperty =
            DependencyProperty.Register(
                "VerticalScrollbarMargin",
                typeof(Thickness),
                typeof(WallEditorScrollViewer),
                new PropertyMetadata(new Thickness(0, 0, 0, 0)));

        /// <summary>
        /// All four vertical sides share OnVerticalMarginChanged, so changing any one rebuilds the
        /// whole Thickness.
        /// </summary>
        public static readonly DependencyProperty VerticalMarginLeftProperty =
            DependencyProperty.Register(
                "VerticalMarginLeft",
                typeof(double),
                typeof(WallEditorScrollViewer),
                new PropertyMetadata(0.0, OnVerticalMarginChanged));

        public static readonly DependencyProperty VerticalMarginRightProperty =
            DependencyProperty.Register(
                "VerticalMarginRight",
                typeof(double),
                typeof(WallEditorScrollViewer),
                new PropertyMetadata(0.0, OnVerticalMarginChanged));

        public static readonly DependencyProperty VerticalMarginTopProperty =
            DependencyProperty.Register(
                "VerticalMarginTop",
                typeof(double),
                typeof(WallEditorScrollViewer),
                new PropertyMetadata(0.0, OnVerticalMarginChanged));
        public static readonly DependencyProperty VerticalMarginBottomProperty =
            DependencyProperty.Register(
                "VerticalMarginBottom",
                typeof(double),
                typeof(WallEditorScrollViewer),
                new PropertyMetadata(0.0, OnVerticalMarginChanged));
        public Thickness VerticalScrollbarMargin
        {
            get => (Thickness)GetValue(VerticalScrollbarMarginProperty);
            set => SetValue(VerticalScrollbarMarginProperty, value);
        }

        public double VerticalMarginLeft
        {
            get => (double)GetValue(VerticalMarginLeftProperty);
            set => SetValue(VerticalMarginLeftProperty, value);
        }
        public double VerticalMarginRight
        {
            get => (double)GetValue(VerticalMarginRightProperty);
            set => SetValue(VerticalMarginRightProperty, value);
        }

        public double VerticalMarginTop
        {
            get => (double)GetValue(VerticalMarginTopProperty);
            set => SetValue(VerticalMarginTopProperty, value);
        }

        public double VerticalMarginBottom
        {
            get => (double)GetValue(VerticalMarginBottomProperty);
            set => SetValue(VerticalMarginBottomProperty, value);
        }

        /// <summary>
        /// Reads all four current sides rather than only the changed value in e. For example,
        /// Left=4, Top=0, Right=8, Bottom=2 gives Thickness(4,0,8,2). Thickness takes left, top,
        /// right, bottom, which is why Top is passed second.
        /// </summary>
        private static void OnHorizontalMarginChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The properties are registered with this type as owner, so the pattern match normally
            // succeeds and only guards the cast.
            if (d is WallEditorScrollViewer viewer)
                viewer.HorizontalScrollbarMargin = new Thickness(
                    viewer.HorizontalMarginLeft,
                    viewer.HorizontalMarginTop,
                    viewer.HorizontalMarginRight,
                    viewer.HorizontalMarginBottom);
        }

        /// <summary>
        /// Same rebuild for the vertical group. For example, Left=0, Top=6, Right=0, Bottom=6 gives
        /// Thickness(0,6,0,6).
        /// </summary>
        private static void OnVerticalMarginChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is WallEditorScrollViewer viewer)
                viewer.VerticalScrollbarMargin = new Thickness(
                    viewer.VerticalMarginLeft,
                    viewer.VerticalMarginTop,
                    viewer.VerticalMarginRight,
                    viewer.VerticalMarginBottom);
        }
    }
}
