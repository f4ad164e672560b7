/*
 * Window settings a dialog provides: title, style, resize mode, taskbar presence and modality.
 */
using System.Windows;

namespace Panther.WPF.Views.Equipment;

public interface ICustomDialog
{
    string Title { get; }

    WindowStyle ViewStyle { get; }

    ResizeMode ResizeMode { get; }

    bool ShowInTaskbar { get; }

    bool IsModal { get; }
}
