/*
 * Forwards spin increments and decrements to TimeSpanUpDown only while the current part is not
 * DateTimePart.Other; otherwise they do nothing.
 */
using Xceed.Wpf.Toolkit;

namespace Panther.WPF.Controls;

public class CustomTimeSpanUpDown : TimeSpanUpDown
{
    protected override void OnIncrement()
    {
        if (CurrentDateTimePart != DateTimePart.Other) base.OnIncrement();
    }

    protected override void OnDecrement()
    {
        if (CurrentDateTimePart != DateTimePart.Other) base.OnDecrement();
    }
}
