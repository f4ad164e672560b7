/*
 * Draws a grid of RowCount by ColumnCount equal star-sized cells, each filled with a DashedBorder.
 * Each border draws only its right and bottom edges, and those edges are dropped on the last
 * column and last row, so dashed lines appear only between cells. The constructor and every change
 * to either count rebuild everything from scratch.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Panther.WPF.Controls;

public class DashedGrid : Grid
{
    public static readonly DependencyProperty RowCountProperty =
        DependencyProperty.Register("RowCount", typeof(int), typeof(DashedGrid),
            new PropertyMetadata(0, (d, e) =>
            {
                if (d is DashedGrid grid)
                    grid.OnRowCountPropertyChanged(e);
            }));

    public static readonly DependencyProperty ColumnCountProperty =
        DependencyProperty.Register("ColumnCount", typeof(int), typeof(DashedGrid),
            new PropertyMetadata(0, (d, e) =>
            {
                if (d is DashedGrid grid)
                    grid.OnColumnCountPropertyChanged(e);
            }));

    public DashedGrid()
    {
        // Both counts start at 0, so this first call only clears the grid and returns.
        UpdateGrid();
    }

    private void OnRowCountPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
        UpdateGrid();
    }

    private void OnColumnCountPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
        UpdateGrid();
    }

    public int RowCount
    {
        get => (int)GetValue(RowCountProperty);
        set => SetValue(RowCountProperty, value);
    }

    public int ColumnCount
    {
        get => (int)GetValue(ColumnCountProperty);
        set => SetValue(ColumnCountProperty, value);
    }

    private void UpdateGrid()
    {
        // Clearing Children also removes any elements placed in the grid by other code, not only
        // earlier borders.
        Children.Clear();
        RowDefinitions.Clear();
        ColumnDefinitions.Clear();
        // With at most one row and one column there is nothing to separate. For example, 1 × 3
        // still proceeds and draws two vertical lines.
        if (RowCount <= 1 && ColumnCount <= 1) return;

        for (var i = 0; i < RowCount; i++)
            RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        for (var i = 0; i < ColumnCount; i++)
            ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        AssignGridControls();
    }

    /// <summary>
    /// Each cell has a border whose right thickness is 0 on the last column and bottom thickness 0
    /// on the last row. The brush is white at 0.4 scRGB alpha, dashed 3 on and 3 off. Counts of
    /// zero or below make both loops skip.
    /// </summary>
    private void AssignGridControls()
    {
        for (var i = 0; i < RowCount; i++)
        for (var j = 0; j < ColumnCount; j++)
        {
            var lastCol = j == ColumnCount - 1;
            var lastRow = i == RowCount - 1;
            var border = new DashedBorder
            {
                UseDashedBorder = true,
                DashedBorderBrush = new SolidColorBrush(Color.FromScRgb(0.4f, 1f, 1f, 1f)),
                StrokeDashArray = new DoubleCollection(new double[] { 3, 3 }),
                BorderThickness = new Thickness(0, 0, lastCol ? 0 : 1, lastRow ? 0 : 1)
            };

            SetRow(border, i);
            SetColumn(border, j);

            Children.Add(border);
        }
    }
}
