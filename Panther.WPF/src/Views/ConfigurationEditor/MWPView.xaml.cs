/*
 * Code-behind for a configuration-editor view that only loads its XAML content.
 */
using System.Windows.Controls;

namespace Panther.WPF.Views.ConfigurationEditor;

public partial class MWPView : BaseView
{
    public MWPView()
    {
        InitializeComponent();
    }
}
