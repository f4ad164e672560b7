using System.Windows;

namespace Panther.WPF.Controls.Toolbars;

/// <summary>
///     AppBarButton interface.
/// </summary>
public interface IAppBarButton
{
    /// <summary>
    ///     Gets or sets the Icon control.
    /// </summary>
    public UIElement Icon { get; set; }

    /// <summary>
    /// Size of the icon drawn on the button.
    /// </summary>
    public double IconSize { get; set; }

    /// <summary>
    ///     Gets or sets the visibility of the expanded chevron.
    /// </summary>
    public bool ShowChevron { get; set; }

    /// <summary>
    ///     Gets or sets the Label of the control.
    /// </summary>
    public string Label { get; set; }

    /// <summary>
    /// Style applied to the label text.
    /// </summary>
    public Style LabelStyle { get; set; }
}
